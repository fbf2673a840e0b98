using System;
using System.ServiceModel;
using Obvifen.MMS.GarriTixEpsilon.Travel;
using Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects;
using Obvifen.CommunicationFramework;
using Obvifen.CommunicationFramework.EpsilonObjects;
using System.Xml;
using MemberProfileResponse = Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects.MemberProfileResponse;


namespace IxleRia
{
    #region Other Implementations

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class IUSBankEpsilonTravelServiceClient : System.ServiceModel.ClientBase<IIUSBankEpsilonTravelService>, IIUSBankEpsilonTravelService { 
        
        public IUSBankEpsilonTravelServiceClient()
        {
        }
        public IUSBankEpsilonTravelServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        public IUSBankEpsilonTravelServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        public IUSBankEpsilonTravelServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        public IUSBankEpsilonTravelServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateTravelOrderResponse IIUSBankEpsilonTravelService.CreateTravelOrder(CreateTravelOrderRequest request)
        {
            return base.Channel.CreateTravelOrder(request);
        }
        
        public Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse CreateTravelOrder(Obvifen.CommunicationFramework.EpsilonObjects.TravelOrder order)
        {
            CreateTravelOrderRequest inValue = new CreateTravelOrderRequest();
            inValue.order = order;
            CreateTravelOrderResponse retVal = ((IIUSBankEpsilonTravelService)(this)).CreateTravelOrder(inValue);
            return retVal.CreateTravelOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAccountInfoResponse IIUSBankEpsilonTravelService.GetAccountInfo(GetAccountInfoRequest request)
        {
            return base.Channel.GetAccountInfo(request);
        }
        
        public Obvifen.CommunicationFramework.EpsilonObjects.AccountInfoResponse GetAccountInfo(Obvifen.CommunicationFramework.EpsilonObjects.AccountInfoRequest request)
        {
            GetAccountInfoRequest inValue = new GetAccountInfoRequest();
            inValue.request = request;
            GetAccountInfoResponse retVal = ((IIUSBankEpsilonTravelService)(this)).GetAccountInfo(inValue);
            return retVal.GetAccountInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RefundTravelOrderResponse IIUSBankEpsilonTravelService.RefundTravelOrder(RefundTravelOrderRequest request)
        {
            return base.Channel.RefundTravelOrder(request);
        }
        
        public Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse RefundTravelOrder(int orderId, string comment)
        {
            RefundTravelOrderRequest inValue = new RefundTravelOrderRequest();
            inValue.orderId = orderId;
            inValue.comment = comment;
            RefundTravelOrderResponse retVal = ((IIUSBankEpsilonTravelService)(this)).RefundTravelOrder(inValue);
            return retVal.RefundTravelOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelTravelOrderResponse IIUSBankEpsilonTravelService.CancelTravelOrder(CancelTravelOrderRequest request)
        {
            return base.Channel.CancelTravelOrder(request);
        }
        
        public Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse CancelTravelOrder(int orderId, string comment)
        {
            CancelTravelOrderRequest inValue = new CancelTravelOrderRequest();
            inValue.orderId = orderId;
            inValue.comment = comment;
            CancelTravelOrderResponse retVal = ((IIUSBankEpsilonTravelService)(this)).CancelTravelOrder(inValue);
            return retVal.CancelTravelOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CompleteTravelOrderResponse IIUSBankEpsilonTravelService.CompleteTravelOrder(CompleteTravelOrderRequest request)
        {
            return base.Channel.CompleteTravelOrder(request);
        }
        
        public Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse CompleteTravelOrder(int orderId, string comment)
        {
            CompleteTravelOrderRequest inValue = new CompleteTravelOrderRequest();
            inValue.orderId = orderId;
            inValue.comment = comment;
            CompleteTravelOrderResponse retVal = ((IIUSBankEpsilonTravelService)(this)).CompleteTravelOrder(inValue);
            return retVal.CompleteTravelOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PartialRefundTravelOrderResponse IIUSBankEpsilonTravelService.PartialRefundTravelOrder(PartialRefundTravelOrderRequest request)
        {
            return base.Channel.PartialRefundTravelOrder(request);
        }
        
        public Obvifen.CommunicationFramework.EpsilonObjects.Status PartialRefundTravelOrder(int orderID, double pointsToRefund)
        {
            PartialRefundTravelOrderRequest inValue = new PartialRefundTravelOrderRequest();
            inValue.orderID = orderID;
            inValue.pointsToRefund = pointsToRefund;
            PartialRefundTravelOrderResponse retVal = ((IIUSBankEpsilonTravelService)(this)).PartialRefundTravelOrder(inValue);
            return retVal.PartialRefundTravelOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTravelOrdersResponse IIUSBankEpsilonTravelService.GetTravelOrders(GetTravelOrdersRequest request)
        {
            return base.Channel.GetTravelOrders(request);
        }
        
        public Obvifen.CommunicationFramework.EpsilonObjects.OrderInfoResponse GetTravelOrders(Obvifen.CommunicationFramework.EpsilonObjects.OrderInfoRequest orderInfoRequest, int scheduleDetailID)
        {
            GetTravelOrdersRequest inValue = new GetTravelOrdersRequest();
            inValue.orderInfoRequest = orderInfoRequest;
            inValue.scheduleDetailID = scheduleDetailID;
            GetTravelOrdersResponse retVal = ((IIUSBankEpsilonTravelService)(this)).GetTravelOrders(inValue);
            return retVal.GetTravelOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateQRTOLTOrderResponse IIUSBankEpsilonTravelService.CreateQRTOLTOrder(CreateQRTOLTOrderRequest request)
        {
            return base.Channel.CreateQRTOLTOrder(request);
        }
        
        public Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse CreateQRTOLTOrder(Obvifen.CommunicationFramework.EpsilonObjects.QRTOLTOrder order)
        {
            CreateQRTOLTOrderRequest inValue = new CreateQRTOLTOrderRequest();
            inValue.order = order;
            CreateQRTOLTOrderResponse retVal = ((IIUSBankEpsilonTravelService)(this)).CreateQRTOLTOrder(inValue);
            return retVal.CreateQRTOLTOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelQRTOLTOrderResponse IIUSBankEpsilonTravelService.CancelQRTOLTOrder(CancelQRTOLTOrderRequest request)
        {
            return base.Channel.CancelQRTOLTOrder(request);
        }
        
        public Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse CancelQRTOLTOrder(int orderID1FS)
        {
            CancelQRTOLTOrderRequest inValue = new CancelQRTOLTOrderRequest();
            inValue.orderID1FS = orderID1FS;
            CancelQRTOLTOrderResponse retVal = ((IIUSBankEpsilonTravelService)(this)).CancelQRTOLTOrder(inValue);
            return retVal.CancelQRTOLTOrderResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects")]
    public enum CustomerSearchCriteria {
        
        SearchByCustomerId,
        
        SearchByFirstNameLastNameLast4Postal,
        
        SearchByFirstNameLastNameMaidenNamePostal,

        SearchByExternalAccountIdenitifier,
    }
    #endregion


    /// <summary>
    ///  This interace provides a way for the IUSBankEpsilonTravelService services to talk to Epsilon Travel DB.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "IIUSBankEpsilonTravelService")]
    public interface IIUSBankEpsilonTravelService
    {
        /// <summary>
        /// Create a travel order along with the Travel Line Items.
        /// </summary>
        /// <param name="request">A CreateTravelOrderRequest object.</param>
        /// <returns>A CreateTravelOrderResponse object.</returns>

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/CreateTravelOrder", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/CreateTravelOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        IxleRia.CreateTravelOrderResponse CreateTravelOrder(IxleRia.CreateTravelOrderRequest request);

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/GetAccountInfo", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/GetAccountInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        GetAccountInfoResponse GetAccountInfo(GetAccountInfoRequest request);

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/RefundTravelOrder", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/RefundTravelOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
      RefundTravelOrderResponse RefundTravelOrder(RefundTravelOrderRequest request);

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/CancelTravelOrder", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/CancelTravelOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CancelTravelOrderResponse CancelTravelOrder(CancelTravelOrderRequest request);

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/CompleteTravelOrder", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/CompleteTravelOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
      CompleteTravelOrderResponse CompleteTravelOrder(CompleteTravelOrderRequest request);

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/PartialRefundTravelOrder", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/PartialRefundTravelOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
      PartialRefundTravelOrderResponse PartialRefundTravelOrder(PartialRefundTravelOrderRequest request);

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/GetTravelOrders", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/GetTravelOrdersResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        GetTravelOrdersResponse GetTravelOrders(GetTravelOrdersRequest request);

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/CreateQRTOLTOrder", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/CreateQRTOLTOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
     CreateQRTOLTOrderResponse CreateQRTOLTOrder(CreateQRTOLTOrderRequest request);

        [OperationContract(Action = "http://tempuri.org/IUSBankEpsilonTravelService/CancelQRTOLTOrder", ReplyAction = "http://tempuri.org/IUSBankEpsilonTravelService/CancelQRTOLTOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CancelQRTOLTOrderResponse CancelQRTOLTOrder(CancelQRTOLTOrderRequest request);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CreateQRTOLTOrder", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class CreateQRTOLTOrderRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public Obvifen.CommunicationFramework.EpsilonObjects.QRTOLTOrder order;

        public CreateQRTOLTOrderRequest()
        {
        }

        public CreateQRTOLTOrderRequest(Obvifen.CommunicationFramework.EpsilonObjects.QRTOLTOrder order)
        {
            this.order = order;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CreateQRTOLTOrderResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class CreateQRTOLTOrderResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse CreateQRTOLTOrderResult;

        public CreateQRTOLTOrderResponse()
        {
        }

        public CreateQRTOLTOrderResponse(Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse CreateQRTOLTOrderResult)
        {
            this.CreateQRTOLTOrderResult = CreateQRTOLTOrderResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CancelQRTOLTOrder", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class CancelQRTOLTOrderRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public int orderID1FS;

        public CancelQRTOLTOrderRequest()
        {
        }

        public CancelQRTOLTOrderRequest(int orderID1FS)
        {
            this.orderID1FS = orderID1FS;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CancelQRTOLTOrderResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class CancelQRTOLTOrderResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse CancelQRTOLTOrderResult;

        public CancelQRTOLTOrderResponse()
        {
        }

        public CancelQRTOLTOrderResponse(Obvifen.CommunicationFramework.EpsilonObjects.OrderResponse CancelQRTOLTOrderResult)
        {
            this.CancelQRTOLTOrderResult = CancelQRTOLTOrderResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.Domai" +
        "nObjects")]
    public enum OrderGetCriteria {

        GetByDates,

        GetByExternalOrderId,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.Domai" +
        "nObjects")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum GetCriteriaItemType {

        OrderStartDt,

        OrderEndDt,

        ExternalOrderId,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.Domai" +
        "nObjects")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum SearchCriteriaItemType {

        CustomerId,

        LastName,

        FirstName,

        Last4,

        MothersMaidenName,

        ExternalAccountIdentifier,

        PostalCode,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.Domai" +
        "nObjects")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum EpsilonCategory {

        Air,

        Hotel,

        Car,

        TT,

        QRT,

        QRTDollarsOff,
    }

    /// <summary>
    /// This service provides a way for the epsilon program to talk to Epsilon Travel Database on Member side.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://www.memberservices.example/webservices/", ConfigurationName = "IIExternalMemberProfile")]
    public interface IIExternalMemberProfile
    {
        /// <summary>
        /// Returns the latest datetime stamp on the server.
        /// </summary>
        /// <param name="request">A DateTimeOnServerRequest object.</param>
        /// <returns>A DateTimeOnServerResponse object.</returns>
        [OperationContract(Action = "http://www.memberservices.example/webservices/IWCFBase/DateTimeOnServer", ReplyAction = "http://www.memberservices.example/webservices/IWCFBase/DateTimeOnServerResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        DateTimeOnServerResponse DateTimeOnServer(DateTimeOnServerRequest request);

        /// <summary>
        /// Retrieve the user profile, which contains a list of travel orders.
        /// </summary>
        /// <param name="request">A MemberProfileRequest object.</param>
        /// <returns>A MemberProfileResponse object.</returns>

        [OperationContract(Action = "http://www.memberservices.example/webservices/IExternalMemberProfile/MemberProfile", ReplyAction = "http://www.memberservices.example/webservices/IExternalMemberProfile/MemberProfileResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseEntity))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        MemberProfileResponse MemberProfile(MemberProfileRequest request);
    }
}
