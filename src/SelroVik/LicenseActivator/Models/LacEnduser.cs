/*
 * Runs licence activation on one background worker: it gets the host ID from LmxClient, asks the
 * SOAP service to create a licence request, then asks for the licence and stores the returned text
 * in License. Both service calls go through one polling loop that retries while the service
 * answers "please wait" and reports progress in units out of maxTimeout. Every failure is logged
 * through Logger and drives progress to full instead of propagating, so OnLicenseReady fires
 * whether or not License was filled. GetActivationKey needs a subscriber before starting, because
 * the key is read through it on every service call.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel; // BackgroundWorker

using LicenseActivator.LAC;

namespace SelroVik.LicenseActivator.Models
{
    /// <summary>
    /// Invoked on the worker thread before each service call, so its handler must be able to run
    /// off the UI thread.
    /// </summary>
    public delegate string ActivationKeyProvider();
    public delegate void LicenseReadyEventHandler();
    /// <summary>
    /// n counts progress units from 0 up to maxTimeout.
    /// </summary>
    public delegate void UpdateProgressBarEventHandler(int n);

    public enum LacActivationStatus
    {
        NotStarted,
        InProgress,
        Failed,
        Succeeded
    }

    public static class LacEnduser
    {
        /// <summary>
        /// Polling budget that the loop spends two units per 2-second wait, and also the progress
        /// maximum; 60 allows 30 waits.
        /// </summary>
        public static readonly int maxTimeout = 60;

        private static string license = "";

        public static event ActivationKeyProvider GetActivationKey;
        public static event LicenseReadyEventHandler OnLicenseReady;
        public static event UpdateProgressBarEventHandler OnProgressChanged;

        /// <summary>
        /// One shared worker, so only one activation runs at a time; GetLicenseAsync ignores calls
        /// while it is busy.
        /// </summary>
        private static BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();

        static LacEnduser()
        {
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            // RetrieveLicense handles its own errors, so DoWork never ends with an Error;
            // cancellation is checked only after RetrieveLicense returns, so Cancel does not
            // interrupt the polling.
            worker.DoWork += (sender, e) => 
                    {
                        RetrieveLicense();
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                        }
                    };

            // Fires on success, failure and cancellation alike; handlers tell the outcome apart
            // only through License and the log.
            worker.RunWorkerCompleted += (sender, e) =>
            {
                if (OnLicenseReady != null)
                {
                    OnLicenseReady();
                }
            };
        }

        public static void GetLicenseAsync()
        {
            if (!worker.IsBusy)
            {
                // Start the asynchronous operation.
                worker.RunWorkerAsync();
            }
        }

        public static void Cancel()
        {
            if (worker.IsBusy)
            {
                worker.CancelAsync();
            }
        }

        /// <summary>
        /// Any failure in a step is logged and ends retrieval with License left at its previous
        /// value.
        /// </summary>
        static void RetrieveLicense()
        {
            string strHostID = "";
            try
            {
                strHostID = LmxClient.HostID;
            }
            catch (Exception e)
            {
                Handle(e);
                return;
            }

            LAC_EnduserPortClient lac = new LAC_EnduserPortClient();

            // Calls f until the service returns 0, retrying on 1 every 2 seconds; each retry takes
            // 2 from the budget and reports elapsed progress. Example: after three "please wait"
            // answers timeout is 54 and progress 6; after 30 waits the budget reaches 0 and
            // TimeoutException is thrown.
            Func<Func<Soap_Response>, Soap_Response> repeatLac = (Func<Soap_Response> f) =>
                                                                {
                                                                    int timeout = maxTimeout;
                                                                    Soap_Response response = null;
                                                                    do
                                                                    {
                                                                        response = f.Invoke();
                                                                        switch(response.result_code)
                                                                        {
                                                                            // Reports full progress and pauses 200 ms before the
                                                                            // next phase resets progress to 0.
                                                                            case (int)LacReturnCode.Success:
                                                                                // Done, update progress and go on with license file
                                                                                RaiseProgressChanged(maxTimeout);
                                                                                Thread.Sleep(200);
                                                                                return response;
                                                                            case (int)LacReturnCode.PleaseWait:
                                                                                // Please wait - Update progress and wait additional 2 seconds before going on
                                                                                timeout -= 2;
                                                                                RaiseProgressChanged(maxTimeout - timeout);
                                                                                Thread.Sleep(2000);
                                                                                break;
                                                                            // Any other code, such as InvalidHostIDs, fails with
                                                                            // the service's own message text.
                                                                            case (int)LacReturnCode.ActivationKeyInvalid:
                                                                                // Wrong activation key
                                                                                throw new InvalidKeyException(response.result_string);
                                                                            default:
                                                                                throw new LacEnduserException(response.result_string);
                                                                        }
                                                                    }
                                                                    while(timeout > 0);

                                                                    // Timeout! 60 seconds elapsed...
                                                                    if(timeout <= 0)
                                                                    {
                                                                        throw new TimeoutException();
                                                                    }

                                                                    return response;
                                                                };

            Soap_Response respond = null;
            // Each phase restarts progress at 0 because repeatLac counts from its own full budget.
            RaiseProgressChanged(0);
            Logger.Log("Creating license request...");
            try
            {
                // The lambda runs again on every retry, so GetActivationKey is called on each
                // poll.
                respond = repeatLac(() => lac.CreateLicenseRequest(LacEnduser.GetActivationKey(), strHostID));
            }
            catch(Exception e)
            {
                Handle(e);
                return;
            }

            RaiseProgressChanged(0);
            Logger.Log("Requesting license file...");
            try
            {
                // Reached only after the request phase returned code 0.
                respond = repeatLac(() => lac.GetLicense(LacEnduser.GetActivationKey(), strHostID));
            }
            catch(Exception e)
            {
                Handle(e);
                return;
            }

            // On success result_string carries the licence text itself.
            license = respond.result_string;
        }

		private static void RaiseProgressChanged(int n)
		{
			if (OnProgressChanged != null)
			{
				OnProgressChanged.Invoke(n);
			}
		}

        /// <summary>
        /// Every failure path ends here: the message is logged, progress goes to full, a 200 ms
        /// pause follows, and the exception goes no further.
        /// </summary>
        private static void Handle(Exception e)
        {
            if (e is InvalidKeyException)
            {
                Logger.Log(e.Message);
            }
            else if (e is LacEnduserException)
            {
                Logger.Log(e.Message);
            }
            else
            {
                Logger.Log(e.Message);
            }

            RaiseProgressChanged(maxTimeout);
            Thread.Sleep(200);
        }
        
        /// <summary>
        /// Filled by RetrieveLicense on the worker thread; read it after OnLicenseReady has fired.
        /// </summary>
        public static string License
        {
            get
            {
                return license;
            }
            set
            {
                license = value;
            }
        }

        private static object mtx = new object();
        private static LacActivationStatus activationStatus = LacActivationStatus.NotStarted;

        /// <summary>
        /// Guarded by mtx so worker and UI threads read and write it consistently; this class never
        /// assigns it itself.
        /// </summary>
        public static LacActivationStatus ActivationStatus {
            get
            {
                lock(mtx)
                {
                    return activationStatus;
                }
            }
            set
            {
                lock(mtx)
                {
                    activationStatus = value;
                }
            }
        }
    }
}
