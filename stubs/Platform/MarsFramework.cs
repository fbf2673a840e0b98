// Stand-in for the points platform that loads the adapter: the interfaces it loads an
// implementation through, the data object it calls it with, and its event/log helper.
// Only the members the adapter calls; not the platform itself.
using System;
using System.Collections.Generic;
using MarsFramework.Entities;
using Obvifen.MMS.Entities.Performance;
using Obvifen.MMS.Entities.Performance.Interfaces;
using Obvifen.MMS.Entities.PointsBank;

namespace MarsFramework.Interfaces
{
    public interface IImpl
    {
    }

    public interface IPointsBankImpl
    {
        AccountInfoSearchResult AccountInfo(ImplementationDataObject data);
        CancelPointsSearchResult CancelPoints(ImplementationDataObject data);
        DemographicsSearchResult Demographics(ImplementationDataObject data);
        PointBalanceSearchResult PointBalance(ImplementationDataObject data);
        RedeemPointsSearchResult RedeemPoints(ImplementationDataObject data);
        ReturnPointsSearchResult ReturnPoints(ImplementationDataObject data);
        ReversePointsSearchResult ReversePoints(ImplementationDataObject data);
        TransactionSearchResult TransactionHistory(ImplementationDataObject data);
        ServiceStausSearchResult ServiceStatusCheck(ImplementationDataObject data);
        HoldPointsSearchResult HoldPoints(ImplementationDataObject data);
        IssuePointsSearchResult IssuePoints(ImplementationDataObject data);
    }
}

namespace MarsFramework.Entities
{
    [Serializable]
    public class ApplicationData
    {
    }

    /// <summary>What the platform hands an implementation: the operation's payload, its application data and its event.</summary>
    [Serializable]
    public class ImplementationDataObject
    {
        public object MethodData;
        public ApplicationData appData;
        public IEvent iEvent;
    }
}

namespace MarsFramework.Helpers
{
    /// <summary>Writes one line to standard error for each log entry and event; the event may be null.</summary>
    public static class EventServiceHelper
    {
        private static readonly Dictionary<string, int> serviceIds = new Dictionary<string, int>();

        public static void MakeLogEntry(string message, IEvent evt, string appName, object payload, Severity severity)
        {
            Write(severity, message, evt, appName, payload);
        }

        public static void MakeLogEntry(string message, IEvent evt, Exception ex, string appName, Severity severity)
        {
            Write(severity, message, evt, appName, ex.GetType().Name + ": " + ex.Message);
        }

        public static void CreateEvent(MMSEvent evt)
        {
            Write(Severity.Verbose, "event " + evt.Mode, evt, evt.ClientName, "service " + evt.ServiceID);
        }

        /// <summary>Gives each service code a number of its own, the first time it is seen.</summary>
        public static int GetServiceIdFromServiceCode(string serviceCode)
        {
            lock (serviceIds)
            {
                int id;
                if (!serviceIds.TryGetValue(serviceCode, out id))
                {
                    id = serviceIds.Count + 1;
                    serviceIds.Add(serviceCode, id);
                }
                return id;
            }
        }

        private static void Write(Severity severity, string message, IEvent evt, string appName, object detail)
        {
            Console.Error.WriteLine("{0} [{1}] {2} {3}: {4} {5}", DateTime.Now.ToString("s"), severity, appName,
                evt == null ? "-" : evt.TransactionID + "/" + evt.EventID, message, detail);
        }
    }
}
