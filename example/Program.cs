// Plays the points platform's part: loads the adapter, hands it one operation's payload and
// prints what it answers. Usage: Example.exe OPERATION < payload.xml
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using IxleRia;
using MarsFramework.Entities;
using MarsFramework.Interfaces;
using Obvifen.MMS.Entities.Performance;
using Obvifen.MMS.Entities.PointsBank;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Maps each accepted OPERATION argument to the type its XML payload is deserialized into;
        /// AccountInfo, Demographics and PointBalance all read a ParticipantIdentity. Each key must
        /// also be the exact name of an IPointsBankImpl method, since Main uses the same string to
        /// find the method it invokes.
        /// </summary>
        private static readonly Dictionary<string, Type> payloadTypes = new Dictionary<string, Type>
        {
            { "AccountInfo", typeof(ParticipantIdentity) },
            { "Demographics", typeof(ParticipantIdentity) },
            { "PointBalance", typeof(ParticipantIdentity) },
            { "RedeemPoints", typeof(RedeemPointsSearchOptions) },
            { "CancelPoints", typeof(CancelPointsSearchOptions) },
            { "ReturnPoints", typeof(ReturnPointsSearchOptions) },
            { "ReversePoints", typeof(ReversePointsSearchOptions) },
            { "IssuePoints", typeof(IssuePointsSearchOptions) },
            { "TransactionHistory", typeof(TransactionSearchOptions) },
            { "HoldPoints", typeof(HoldPointsSearchOptions) },
            { "ServiceStatusCheck", typeof(ServiceStatusCheckSearchOptions) },
        };

        public static int Main(string[] args)
        {
            Type payloadType;
            // Needs exactly one argument, and it must be a key of payloadTypes; the lookup is
            // case-sensitive, so "accountinfo" prints the usage and returns 2.
            if (args.Length != 1 || !payloadTypes.TryGetValue(args[0], out payloadType))
            {
                Console.Error.WriteLine("usage: Example.exe OPERATION < payload.xml, OPERATION one of " + string.Join(", ", payloadTypes.Keys));
                return 2;
            }
            string xml = Console.In.ReadToEnd();
            ImplementationDataObject data = new ImplementationDataObject();
            // Input that is empty or only whitespace leaves MethodData null instead of reaching
            // the deserializer; any other input must be XML whose root element matches
            // payloadType.
            data.MethodData = xml.Trim().Length == 0 ? null : new XmlSerializer(payloadType).Deserialize(new StringReader(xml));
            data.appData = new ApplicationData();
            // Each run makes new event and transaction GUIDs, so no two runs share an event.
            data.iEvent = new MMSEvent { EventID = Guid.NewGuid(), TransactionID = Guid.NewGuid(), ClientName = "Example", StartDateTime = DateTime.Now, Mode = Mode.Start };

            using (IxleRiaPointBankService service = new IxleRiaPointBankService())
            {
                // The method is found on the interface by name and invoked on the service. An
                // exception thrown inside the adapter arrives wrapped in a
                // TargetInvocationException.
                object result = typeof(IPointsBankImpl).GetMethod(args[0]).Invoke(service, new object[] { data });
                // Serializing with the runtime type prints the fields of the concrete result
                // class.
                new XmlSerializer(result.GetType()).Serialize(Console.Out, result);
                Console.WriteLine();
            }
            return 0;
        }
    }
}
