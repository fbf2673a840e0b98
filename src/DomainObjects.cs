using System.Collections.Generic;

namespace Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects
{
    #region Member Profile Messages

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "MemberProfile", WrapperNamespace = "http://www.memberservices.example/webservices/", IsWrapped = true)]
    public class MemberProfileRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.memberservices.example/webservices/", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public MemberProfileReq Request;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "MemberProfileResponse", WrapperNamespace = "http://www.memberservices.example/webservices/", IsWrapped = true)]
    public class MemberProfileResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.memberservices.example/webservices/", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public MemberProfileRes MemberProfileResult;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "DateTimeOnServer", WrapperNamespace = "http://www.memberservices.example/webservices/", IsWrapped = true)]
    public class DateTimeOnServerRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "DateTimeOnServerResponse", WrapperNamespace = "http://www.memberservices.example/webservices/", IsWrapped = true)]
    public class DateTimeOnServerResponse
    {
    }

    #endregion

    #region Member Profile Data

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.Domai" +
        "nObjects")]
    public class BaseEntity
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.Domai" +
        "nObjects")]
    public class MemberProfileReq
    {
        public string UniqueAccountID;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.Domai" +
        "nObjects")]
    public class MemberProfileRes
    {
        public AdditionalData Additional;

        public List<Profile> Profiles;
    }

    /// <summary>
    /// The outcome of a member-profile call: "AP100" for success, otherwise a refusal code and its text.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.Domai" +
        "nObjects")]
    public class AdditionalData
    {
        public string Status;

        public string StatusText;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Obvifen.MMS.GarriTixEpsilon.Travel.Domai" +
        "nObjects")]
    public class Profile
    {
        public string UniqueAccountID;

        public double PointBalance;

        public string FirstName;

        public string MiddleInitial;

        public string LastName;

        public string BusinessPhone;

        public string HomePhone;

        public string ProductCode;

        public string Email;

        public string Address1;

        public string Address2;

        public string City;

        public string StateCode;

        public string PostalCode;

        public string CountryCode;
    }

    #endregion
}
