/*
 * Supplies the host ID sent to the licensing service, either generated for this machine through
 * the licence manager library or read from a file saved on another machine. LoadHostIdFromFile
 * switches the static target to the file value, and SaveHostIdToFile writes whichever ID the
 * current target yields. Library failures become LmxException carrying the library's own message.
 */
using System;
using System.IO;
using LicenseActivator.LAC;

namespace SelroVik.LicenseActivator.Models
{
	[Serializable()]
	public class LmxException : System.ApplicationException
	{
		public LmxException(string message) : base(message)
		{
		}		
	}

    public static class LmxClient
    {
        /// <summary>
        /// Cache for this machine's ID; empty means not yet generated.
        /// </summary>
        static string strHostID = "";
        static string strFileHostID = "";
        static readonly LMX lmx = new LMX();

        public static LmxHostIDTarget HostIDTarget = LmxHostIDTarget.ThisComputer;
        
        public static string HostID
        {
            get
            {
                switch (HostIDTarget)
                {
                    case LmxHostIDTarget.ThisComputer:
                        // Init and HostidSimple run only while the cache is empty; later reads
                        // reuse the stored value.
                        if(strHostID.Length == 0)
                        {
                            Logger.Log("Generating HostIDs...");
                            ThrowOnError(lmx.Init());
                            ThrowOnError(lmx.HostidSimple(LMX_HOSTID_TYPE.LMX_HOSTID_TYPE_ALL, ref strHostID));
                        }
                        return strHostID;
                    case LmxHostIDTarget.DifferentComputer:
                        return strFileHostID;
                    default:
                        return "";
                }
            }
        }

        public static void SaveHostIdToFile(string filename)
        {
            using (StreamWriter sw = new StreamWriter(filename))
            {
                sw.WriteLine(HostID);
            }
        }

        public static void LoadHostIdFromFile(string filename)
        {
            // Once set, the target stays on the file value; nothing here switches it back.
            // The line break that SaveHostIdToFile writes is not part of the ID.
            strFileHostID = File.ReadAllText(filename).TrimEnd('\r', '\n');
            HostIDTarget = LmxHostIDTarget.DifferentComputer;
        }

        /// <summary>
        /// Any status other than OK becomes an LmxException with the library's last error text.
        /// </summary>
        static void ThrowOnError(LMX_STATUS status)
        {
            if(status != LMX_STATUS.LMX_STATUS_OK)
            {
                throw new LmxException(lmx.GetErrorMessage());
            }
        }
    }
}
