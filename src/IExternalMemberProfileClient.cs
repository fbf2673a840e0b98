using System;
using System.ServiceModel;
using Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects;

namespace IxleRia.IxleRiaMemberProfile
{
    #region IExternalMemberProfileClient

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class IExternalMemberProfileClient : System.ServiceModel.ClientBase<IIExternalMemberProfile>, IIExternalMemberProfile {

        public IExternalMemberProfileClient()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DateTimeOnServerResponse IIExternalMemberProfile.DateTimeOnServer(DateTimeOnServerRequest request)
        {
            return base.Channel.DateTimeOnServer(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MemberProfileResponse IIExternalMemberProfile.MemberProfile(MemberProfileRequest request)
        {
            return base.Channel.MemberProfile(request);
        }

        public Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects.MemberProfileRes MemberProfile(Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects.MemberProfileReq Request)
        {
            MemberProfileRequest inValue = new MemberProfileRequest();
            inValue.Request = Request;
            MemberProfileResponse retVal = ((IIExternalMemberProfile)(this)).MemberProfile(inValue);
            return retVal.MemberProfileResult;
        }
    }

    #endregion
}
