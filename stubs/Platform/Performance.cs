// Stand-in for the points platform's performance events: the event the platform hands each
// call and the child events the adapter hangs off it. Only the members the adapter uses.
using System;

namespace Obvifen.MMS.Entities.Performance.Interfaces
{
    public interface IEvent
    {
        IEvent ParentEvent { get; set; }
        Guid EventID { get; set; }
        Guid TransactionID { get; set; }
        int ServiceID { get; set; }
        string ClientName { get; set; }
        DateTime StartDateTime { get; set; }
        DateTime EndDateTime { get; set; }
        Mode Mode { get; set; }
    }
}

namespace Obvifen.MMS.Entities.Performance
{
    using Obvifen.MMS.Entities.Performance.Interfaces;

    public enum Mode { Start, Done, Error }

    public enum Severity { Error, Verbose }

    [Serializable]
    public class MMSEvent : IEvent
    {
        public IEvent ParentEvent { get; set; }
        public Guid EventID { get; set; }
        public Guid TransactionID { get; set; }
        public int ServiceID { get; set; }
        public string ClientName { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public Mode Mode { get; set; }
    }
}
