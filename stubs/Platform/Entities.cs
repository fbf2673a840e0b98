// Stand-in for the points platform's entities: the payloads it sends an implementation and the
// results it reads back. Only the members the adapter reads and writes; public fields and
// parameterless constructors, so they read and print as XML.
using System;
using System.Collections.ObjectModel;

namespace Obvifen.MMS.Entities.Core
{
    [Serializable]
    public class ServiceStatus
    {
        public int StatusCode;
        public string StatusMessage;
        public string DisplayMessage;
        public Collection<string> DetailedMessage;
    }
}

namespace Obvifen.MMS.Entities.Billing
{
    [Serializable]
    public class BillableComponent
    {
        public string componentName;
        public string componentValue;
    }

    [Serializable]
    public class PricingInformation
    {
        public Collection<BillableComponent> billableComponents;
    }
}

namespace Obvifen.MMS.Entities.Participant
{
    public enum PhoneType { Business, Home }

    [Serializable]
    public class ContactName
    {
        public string firstName;
        public string middleInitial;
        public string lastName;
    }

    [Serializable]
    public class ContactNumber
    {
        public PhoneType phoneType;
        public string phoneNumber;
    }

    [Serializable]
    public class Address
    {
        public string addressLine1;
        public string addressLine2;
        public string city;
        public string stateProvince;
        public string postalCode;
        public string countryCode;
    }

    [Serializable]
    public class ParticipantDemographics
    {
        public ContactName contactName;
        public Collection<ContactNumber> contactNumbers;
        public string emailAddress;
        public Collection<Address> addresses;
    }

    [Serializable]
    public class IndividualInformation
    {
        public ParticipantDemographics contactInformation;
    }
}

namespace Obvifen.MMS.Entities.PointsBank
{
    using Obvifen.MMS.Entities.Billing;
    using Obvifen.MMS.Entities.Core;
    using Obvifen.MMS.Entities.Participant;

    [Serializable]
    public class AccountParm
    {
        public string parmName;
        public string parmValue;
    }

    [Serializable]
    public class ParticipantIdentity
    {
        public string accountIdentifier;
        public Collection<AccountParm> accountParms;
    }

    [Serializable]
    public class ParticipantPointBalance
    {
        public string pointBalance;
    }

    [Serializable]
    public class ParticipantConfigurations
    {
    }

    [Serializable]
    public class Participant
    {
        public ParticipantIdentity participantIdentity;
        public IndividualInformation contactInformation;
        public ParticipantConfigurations participantConfigurations;
        public ParticipantPointBalance pointBalance;
    }

    [Serializable]
    public class TransactionInformation
    {
        public string transactionReferenceCode;
    }

    /// <summary>An order's own id and, for a cancel or return, the id of the order it undoes.</summary>
    [Serializable]
    public class OrderInformation
    {
        public string currentOrderId;
        public string originalOrderId;
    }

    [Serializable]
    public class RedemptionInformation
    {
        public string pointAmount;
        public Collection<AccountParm> redeemParms;
    }

    [Serializable]
    public class ItemInformation
    {
        public string quantity;
    }

    [Serializable]
    public class CatalogInformation
    {
        public string catalogItemNumber;
    }

    [Serializable]
    public class RedemptionItem
    {
        public ItemInformation itemInformation;
        public PricingInformation pricingInformation;
        public CatalogInformation catalogInformation;
    }

    [Serializable]
    public class RedemptionDetails
    {
        public OrderInformation orderInformation;
        public RedemptionInformation redemptionInformation;
        public Collection<RedemptionItem> items;
    }

    [Serializable]
    public class CancelDetails
    {
        public OrderInformation cancelOrderInformation;
    }

    [Serializable]
    public class ReturnDetails
    {
        public OrderInformation returnOrderInformation;
    }

    [Serializable]
    public class RedeemPointsSearchOptions
    {
        public ParticipantIdentity participantIdentity;
        public RedemptionDetails redemptionDetails;
    }

    [Serializable]
    public class CancelPointsSearchOptions
    {
        public CancelDetails cancelDetails;
    }

    [Serializable]
    public class ReturnPointsSearchOptions
    {
        public ReturnDetails returnDetails;
    }

    [Serializable] public class ReversePointsSearchOptions { }
    [Serializable] public class IssuePointsSearchOptions { }
    [Serializable] public class TransactionSearchOptions { }
    [Serializable] public class HoldPointsSearchOptions { }
    [Serializable] public class ServiceStatusCheckSearchOptions { }

    /// <summary>Every result carries the status of the call.</summary>
    [Serializable]
    public abstract class SearchResult
    {
        public ServiceStatus status;
    }

    [Serializable]
    public class ParticipantSearchResult : SearchResult
    {
        public Participant participant;
    }

    [Serializable]
    public class PointsTransactionSearchResult : SearchResult
    {
        public TransactionInformation transactionInformation;
    }

    [Serializable] public class AccountInfoSearchResult : ParticipantSearchResult { }
    [Serializable] public class DemographicsSearchResult : ParticipantSearchResult { }
    [Serializable] public class PointBalanceSearchResult : ParticipantSearchResult { }
    [Serializable] public class RedeemPointsSearchResult : PointsTransactionSearchResult { }
    [Serializable] public class CancelPointsSearchResult : PointsTransactionSearchResult { }
    [Serializable] public class ReturnPointsSearchResult : PointsTransactionSearchResult { }
    [Serializable] public class ReversePointsSearchResult : SearchResult { }
    [Serializable] public class IssuePointsSearchResult : SearchResult { }
    [Serializable] public class TransactionSearchResult : SearchResult { }
    [Serializable] public class HoldPointsSearchResult : SearchResult { }
    [Serializable] public class ServiceStausSearchResult : SearchResult { }
}
