namespace Obvifen.CommunicationFramework.EpsilonObjects
{
    #region Epsilon Objects

    /// <summary>
    /// A quick-redeem (QRT/OLT) travel order. A value is sent only when its ...Specified flag is set.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.CommunicationFramework.EpsilonObjects")]
    public class QRTOLTOrder
    {
        public string ParticipantId;

        public int OrderID1FS;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrderID1FSSpecified;

        public double ItemPoints;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ItemPointsSpecified;

        public string ItineraryURL;

        public string TripId;

        public double DollarAmountRedeemed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DollarAmountRedeemedSpecified;

        public int ItemQuantity;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ItemQuantitySpecified;

        public string TravelProductId;

        public IxleRia.EpsilonCategory Category;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CategorySpecified;

        public decimal DollarValueOfPointsUsed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DollarValueOfPointsUsedSpecified;
    }

    /// <summary>
    /// The outcome of an order call: "S000" for success, otherwise "E" and a code; VaultOrderId names the order.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.CommunicationFramework.EpsilonObjects")]
    public class OrderResponse
    {
        public string StatusCode;

        public string StatusMessage;

        public int VaultOrderId;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.CommunicationFramework.EpsilonObjects")]
    public class TravelOrder
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.CommunicationFramework.EpsilonObjects")]
    public class AccountInfoRequest
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.CommunicationFramework.EpsilonObjects")]
    public class AccountInfoResponse
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.CommunicationFramework.EpsilonObjects")]
    public class OrderInfoRequest
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.CommunicationFramework.EpsilonObjects")]
    public class OrderInfoResponse
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.CommunicationFramework.EpsilonObjects")]
    public class Status
    {
    }

    #endregion
}
