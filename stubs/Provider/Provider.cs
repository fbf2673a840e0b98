// Stand-in for the provider's two SOAP services, member profile and travel orders, which can't
// be had here. It serves only the three operations the adapter calls, at the actions and with
// the message contracts of src/, over basicHttpBinding on the localhost addresses of its config.
// Accounts come from accounts.xml; balances and orders then live in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.ServiceModel;
using System.Threading;
using System.Xml.Serialization;
using IxleRia;
using Obvifen.CommunicationFramework.EpsilonObjects;
using Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects;

namespace Provider
{
    [ServiceContract(Namespace = "http://www.memberservices.example/webservices/")]
    public interface IMemberProfileService
    {
        [OperationContract(Action = "http://www.memberservices.example/webservices/IExternalMemberProfile/MemberProfile", ReplyAction = "http://www.memberservices.example/webservices/IExternalMemberProfile/MemberProfileResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        MemberProfileResponse MemberProfile(MemberProfileRequest request);
    }

    [ServiceContract]
    public interface ITravelOrderService
    {
        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/CreateQRTOLTOrder", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/CreateQRTOLTOrderResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        CreateQRTOLTOrderResponse CreateQRTOLTOrder(CreateQRTOLTOrderRequest request);

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/CancelQRTOLTOrder", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/CancelQRTOLTOrderResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        CancelQRTOLTOrderResponse CancelQRTOLTOrder(CancelQRTOLTOrderRequest request);
    }

    /// <summary>The accounts and orders both services work on; every change is made under its lock.</summary>
    public class ProviderStore
    {
        private class Order
        {
            public QRTOLTOrder Received;
            public Profile Account;
            public int VaultOrderId;
            public bool Cancelled;
        }

        private readonly Dictionary<string, Profile> accounts = new Dictionary<string, Profile>();
        private readonly Dictionary<int, Order> orders = new Dictionary<int, Order>();
        private int lastVaultOrderId;

        public ProviderStore(string accountsFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Profile[]), new XmlRootAttribute("Accounts") { Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects" });
            using (Stream file = File.OpenRead(accountsFile))
            {
                foreach (Profile profile in (Profile[])serializer.Deserialize(file))
                {
                    accounts.Add(profile.UniqueAccountID, profile);
                }
            }
        }

        public MemberProfileRes FindProfile(string uniqueAccountID)
        {
            lock (this)
            {
                Profile profile;
                if (uniqueAccountID == null || !accounts.TryGetValue(uniqueAccountID, out profile))
                {
                    // "4004" is the member-profile code for an invalid participant.
                    return new MemberProfileRes { Additional = new AdditionalData { Status = "4004", StatusText = "Participant is invalid" } };
                }
                return new MemberProfileRes { Additional = new AdditionalData { Status = "AP100", StatusText = "Success" }, Profiles = new List<Profile> { profile } };
            }
        }

        public OrderResponse CreateOrder(QRTOLTOrder order)
        {
            lock (this)
            {
                Profile account;
                if (!accounts.TryGetValue(order.ParticipantId ?? "", out account))
                {
                    return Refusal("PARTICIPANT_ERROR", "Account not found");
                }
                if (orders.ContainsKey(order.OrderID1FS))
                {
                    return new OrderResponse { StatusCode = "E999", StatusMessage = "Order " + order.OrderID1FS + " already exists" };
                }
                if (order.ItemPoints > account.PointBalance)
                {
                    return Refusal("PAYMENT_POINTS_ERROR", "Not enough points");
                }
                account.PointBalance -= order.ItemPoints;
                Order created = new Order { Received = order, Account = account, VaultOrderId = ++lastVaultOrderId };
                orders.Add(order.OrderID1FS, created);
                return new OrderResponse { StatusCode = "S000", StatusMessage = "Order created", VaultOrderId = created.VaultOrderId };
            }
        }

        public OrderResponse CancelOrder(int orderID1FS)
        {
            lock (this)
            {
                Order order;
                if (!orders.TryGetValue(orderID1FS, out order) || order.Cancelled)
                {
                    return Refusal("INVALID_ORDER_NUMBER", "Order not found or already cancelled");
                }
                order.Cancelled = true;
                order.Account.PointBalance += order.Received.ItemPoints;
                return new OrderResponse { StatusCode = "S000", StatusMessage = "Order cancelled", VaultOrderId = order.VaultOrderId };
            }
        }

        /// <summary>The order as it was received under the platform's order id, or null.</summary>
        public QRTOLTOrder ReceivedOrder(int orderID1FS)
        {
            lock (this)
            {
                Order order;
                return orders.TryGetValue(orderID1FS, out order) ? order.Received : null;
            }
        }

        /// <summary>"E" and the code of the adapter's ErrorFields entry that names the refusal.</summary>
        private static OrderResponse Refusal(string errorField, string message)
        {
            ResourceManager errorFields = new ResourceManager("IxleRia.ErrorFields", typeof(IxleRiaPointBankService).Assembly);
            return new OrderResponse { StatusCode = "E" + errorFields.GetString(errorField).Split('|')[0], StatusMessage = message };
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class MemberProfileService : IMemberProfileService
    {
        private readonly ProviderStore store;

        public MemberProfileService(ProviderStore store)
        {
            this.store = store;
        }

        public MemberProfileResponse MemberProfile(MemberProfileRequest request)
        {
            return new MemberProfileResponse { MemberProfileResult = store.FindProfile(request.Request == null ? null : request.Request.UniqueAccountID) };
        }
    }

    /// <summary>Anything that goes wrong beyond the refusals the store names answers "E999".</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class TravelOrderService : ITravelOrderService
    {
        private readonly ProviderStore store;

        public TravelOrderService(ProviderStore store)
        {
            this.store = store;
        }

        public CreateQRTOLTOrderResponse CreateQRTOLTOrder(CreateQRTOLTOrderRequest request)
        {
            return new CreateQRTOLTOrderResponse { CreateQRTOLTOrderResult = Answer(() => store.CreateOrder(request.order)) };
        }

        public CancelQRTOLTOrderResponse CancelQRTOLTOrder(CancelQRTOLTOrderRequest request)
        {
            return new CancelQRTOLTOrderResponse { CancelQRTOLTOrderResult = Answer(() => store.CancelOrder(request.orderID1FS)) };
        }

        private static OrderResponse Answer(Func<OrderResponse> call)
        {
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                return new OrderResponse { StatusCode = "E999", StatusMessage = ex.Message };
            }
        }
    }

    public static class Program
    {
        /// <summary>Opens both services at the addresses of the running program's config.</summary>
        public static ServiceHost[] Open(ProviderStore store)
        {
            ServiceHost[] hosts = { new ServiceHost(new MemberProfileService(store)), new ServiceHost(new TravelOrderService(store)) };
            foreach (ServiceHost host in hosts)
            {
                host.Open();
                foreach (var endpoint in host.Description.Endpoints)
                {
                    Console.WriteLine("Listening at " + endpoint.Address);
                }
            }
            return hosts;
        }

        public static void Main()
        {
            Open(new ProviderStore(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.xml")));
            Console.WriteLine("Provider stand-in running; stop it with Ctrl+C.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
