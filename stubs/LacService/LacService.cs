/*
 * STAND-IN for the licence activation service, a licence server that can't be had here. It serves
 * the SOAP 1.1 operations that the wizard calls, CreateLicenseRequest and GetLicense, on the
 * address given as its only argument (this machine only, for example http://127.0.0.1:8765/lac/,
 * the address in src/App.config). It reads the operation, the activation key and the host ID from
 * each request and always refuses: result_code 101 (LacReturnCode.ActivationKeyInvalid) with a
 * result_string that names the refused key. It never grants a licence.
 *
 * Mono's WCF client sends the parts as literal elements in the contract's namespace and reads the
 * reply only when the response wrapper and its children are in that namespace, so the answer takes
 * its namespace from the request.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace LacService
{
    public static class LacServiceStandIn
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        static void Main(string[] args)
        {
            if (args.Length != 1 || !args[0].StartsWith("http://127.0.0.1:"))
            {
                Console.Error.WriteLine("Usage: LacService http://127.0.0.1:<port>/<path>/");
                Environment.Exit(2);
            }
            Start(args[0]);
            Console.WriteLine("Licence activation service stand-in listening on " + args[0] + "; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            listener.BeginGetContext(OnRequest, listener);
            return listener;
        }

        static void OnRequest(IAsyncResult result)
        {
            var listener = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, listener);
            }
            catch (Exception)
            {
                return; // stopped
            }

            using (HttpListenerResponse response = context.Response)
            {
                try
                {
                    byte[] answer = Encoding.UTF8.GetBytes(Answer(XDocument.Load(context.Request.InputStream)));
                    response.ContentType = "text/xml; charset=utf-8";
                    response.OutputStream.Write(answer, 0, answer.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                    response.StatusCode = 400;
                }
            }
        }

        static string Answer(XDocument request)
        {
            XElement operation = request.Root.Element(Soap + "Body").Elements().First();
            string key = (string)operation.Descendants().First(e => e.Name.LocalName == "activationKey");
            string hostid = (string)operation.Descendants().First(e => e.Name.LocalName == "hostid");
            Console.WriteLine("{0}: refused key {1} for host IDs {2}", operation.Name.LocalName, key, hostid);

            XNamespace ns = operation.Name.Namespace;
            return new XElement(Soap + "Envelope",
                new XElement(Soap + "Body",
                    new XElement(ns + (operation.Name.LocalName + "Response"),
                        new XElement(ns + "return",
                            new XElement(ns + "result_code", 101),
                            new XElement(ns + "result_string",
                                "The activation key " + key + " is invalid.")))))
                .ToString(SaveOptions.DisableFormatting);
        }
    }
}
