/*
 * STAND-IN for the licence vendor's licence manager library (LMX), which no package registry
 * serves. It has only the members that Models/LmxClient.cs calls. HostidSimple computes this
 * computer's real host IDs from the machine it runs on: the hardware address of each network
 * adapter that has one, and the computer's name. A failure comes back as LMX_STATUS_FAIL, with its
 * text from GetErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace LicenseActivator.LAC
{
    public enum LMX_STATUS
    {
        LMX_STATUS_OK,
        LMX_STATUS_FAIL
    }

    public enum LMX_HOSTID_TYPE
    {
        LMX_HOSTID_TYPE_ALL
    }

    public class LMX
    {
        string errorMessage = "";

        public LMX_STATUS Init()
        {
            return LMX_STATUS.LMX_STATUS_OK;
        }

        public LMX_STATUS HostidSimple(LMX_HOSTID_TYPE type, ref string hostids)
        {
            try
            {
                var ids = new List<string>();
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    string address = adapter.GetPhysicalAddress().ToString();
                    if (address.Trim('0').Length > 0 && !ids.Contains("ETHERNET=" + address))
                    {
                        ids.Add("ETHERNET=" + address);
                    }
                }
                ids.Add("HOSTNAME=" + Environment.MachineName);
                hostids = string.Join(" ", ids);
                return LMX_STATUS.LMX_STATUS_OK;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return LMX_STATUS.LMX_STATUS_FAIL;
            }
        }

        public string GetErrorMessage()
        {
            return errorMessage;
        }
    }
}
