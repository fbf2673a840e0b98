using IxleRia.IxleRiaMemberProfile;
using Obvifen.CommunicationFramework.EpsilonObjects;
using Obvifen.MMS.GarriTixEpsilon.Travel.DomainObjects;
using MarsFramework;
using MarsFramework.Entities;
using MarsFramework.Helpers;
using MarsFramework.Interfaces;
using Obvifen.MMS.Entities.Performance;
using Obvifen.MMS.Entities.Performance.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Net;
using System.ServiceModel;
using System.Collections;
using System.Resources;
using System.Globalization;


namespace IxleRia
{
    #region IxleRiaPointBankService

    /// <summary>
    /// Derives from MarshalByRefObject, so a caller in another application domain reaches this
    /// object through a proxy rather than holding a copy of it. It is also marked serializable. No
    /// locking guards the two event fields, which every operation overwrites.
    /// </summary>
    [Serializable]
    public class IxleRiaPointBankService : MarshalByRefObject, IPointsBankImpl, IImpl, IDisposable
    {
        #region Member Fields

        /// <summary>
        /// The caller's event for the operation in progress. Each private operation assigns it
        /// before doing anything else. Validation logging, the public wrappers' error logging and
        /// InitializeProviderEvent all read it, so it has to be set before any of them run.
        /// </summary>
        private IEvent marsEvent = null;
        /// <summary>
        /// Child event for the remote call in progress. InitializeProviderEvent replaces it before
        /// each call, and UpdateProviderEvent stamps its end time and final mode afterwards. It
        /// holds the event of the most recent call only.
        /// </summary>
        private IEvent providerEvent = null;
        /// <summary>
        /// Set by Dispose(bool) the first time it runs. It holds no other resource.
        /// </summary>
        private bool disposed;

        #endregion

        #region Constructors and IPointsBankImpl Members

        #region IxleRiaPointBankService
        /// <summary>
        ///     Constructor
        /// </summary>
        public IxleRiaPointBankService()
        {
            // The |= keeps whatever protocols the process already allows and adds TLS 1.1 and 1.2
            // to them. ServicePointManager is process-wide, so this change reaches every outbound
            // connection in the application domain, not only the clients created here.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }



        #endregion

        #region AccountInfo
        /// <summary>
        /// Entry point for an account-info request. It returns a result object even when the inner
        /// call throws: that result then carries only a PROCESS_FAILURE status and no participant
        /// data.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult AccountInfo(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult results = null;
            try
            {
                // The 'as' cast gives null when MethodData is missing or holds another type. A
                // null identity is not an exception here: the validation step reports it as
                // PARTICIPANT_ERROR.
                results = AccountInfo(data.MethodData as Obvifen.MMS.Entities.PointsBank.ParticipantIdentity, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                // A fresh result replaces any partial one, so after an exception the caller sees
                // no participant fields, only the failure status built below.
                results = new Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult();
                // These keys are placeholders that PopulateStatus replaces inside the
                // PROCESS_FAILURE detail text. It also strips braces, because the dictionary is
                // not empty.
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                // The ErrorCode token is filled with the numeric code taken from the first '|'
                // token of PROCESS_FAILURE itself, so the message repeats its own status code.
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                // Logged against marsEvent, which the inner call stores as its first step. The
                // exception itself goes into the log entry and the caller only sees the generic
                // status.
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region CancelPoints
        /// <summary>
        /// Entry point for cancelling an order. Any exception from the inner call is turned into a
        /// PROCESS_FAILURE status and logged rather than rethrown. That includes one caused by a
        /// payload the 'as' cast turned into null.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.CancelPointsSearchResult CancelPoints(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.CancelPointsSearchResult results = null;
            try
            {
                // Payload must be CancelPointsSearchOptions. The inner method reads its
                // cancelDetails, so a null payload throws there and lands in the catch below.
                results = CancelPoints(data.MethodData as Obvifen.MMS.Entities.PointsBank.CancelPointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                results = new Obvifen.MMS.Entities.PointsBank.CancelPointsSearchResult();
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region Demographics
        /// <summary>
        /// Entry point for a demographics lookup. It follows the same error handling as
        /// AccountInfo: exceptions become a PROCESS_FAILURE status with the three tokens filled in.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult Demographics(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult results = null;
            try
            {
                // A wrong or missing payload type gives a null identity, which validation reports
                // as PARTICIPANT_ERROR before any remote call is made.
                results = Demographics(data.MethodData as Obvifen.MMS.Entities.PointsBank.ParticipantIdentity, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                results = new Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult();
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region PointBalance
        /// <summary>
        /// Entry point for a point-balance lookup. It uses the same member-profile call as
        /// AccountInfo, and on success only the identifier and balance are filled in.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult PointBalance(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult results = null;
            try
            {
                // A null identity from the cast is caught by ValidatePointBalanceRequest rather
                // than throwing.
                results = PointBalance(data.MethodData as Obvifen.MMS.Entities.PointsBank.ParticipantIdentity, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                results = new Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult();
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region RedeemPoints
        /// <summary>
        /// Entry point for redeeming points. Validation failures come back as a status set by the
        /// inner method, while exceptions, including conversion failures while building the order,
        /// become PROCESS_FAILURE here.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchResult RedeemPoints(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchResult results = null;
            try
            {
                // Payload must be RedeemPointsSearchOptions. Validation lets a null value pass,
                // but building the order then reads its properties and throws into the catch
                // below.
                results = RedeemPoints(data.MethodData as Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                results = new Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchResult();
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region ReturnPoints
        /// <summary>
        /// Entry point for returning points. It sends the same remote cancel operation as
        /// CancelPoints, keyed by the return order's original id.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchResult ReturnPoints(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchResult results = null;
            try
            {
                // Payload must be ReturnPointsSearchOptions. Its returnDetails are read while
                // building the request.
                results = ReturnPoints(data.MethodData as Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                results = new Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchResult();
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region ReversePoints
        /// <summary>
        /// Routes to the ReversePoints overload, which makes no remote call and reports
        /// NOT_IMPLEMENTED. The catch only matters if building that status or logging throws.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.ReversePointsSearchResult ReversePoints(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.ReversePointsSearchResult results = null;
            try
            {
                // The overload called here is public, unlike the remote-backed ones, and does
                // nothing with searchOptions or appData.
                results = ReversePoints(data.MethodData as Obvifen.MMS.Entities.PointsBank.ReversePointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                if (results == null)
                {
                    results = new Obvifen.MMS.Entities.PointsBank.ReversePointsSearchResult();
                }
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region TransactionHistory
        /// <summary>
        /// Routes to the TransactionHistory overload, which answers NOT_IMPLEMENTED without any
        /// remote call.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.TransactionSearchResult TransactionHistory(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.TransactionSearchResult results = null;
            try
            {
                results = TransactionHistory(data.MethodData as Obvifen.MMS.Entities.PointsBank.TransactionSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                if (results == null)
                {
                    results = new Obvifen.MMS.Entities.PointsBank.TransactionSearchResult();
                }
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region ServiceStatusCheck
        /// <summary>
        /// Routes to the ServiceStatusCheck overload, which answers NOT_IMPLEMENTED without
        /// contacting either remote service.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.ServiceStausSearchResult ServiceStatusCheck(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.ServiceStausSearchResult results = null;
            try
            {
                results = ServiceStatusCheck(data.MethodData as Obvifen.MMS.Entities.PointsBank.ServiceStatusCheckSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                if (results == null)
                {
                    results = new Obvifen.MMS.Entities.PointsBank.ServiceStausSearchResult();
                }
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region HoldPoints
        /// <summary>
        /// Routes to the HoldPoints overload, which answers NOT_IMPLEMENTED without any remote
        /// call.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.HoldPointsSearchResult HoldPoints(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.HoldPointsSearchResult results = null;
            try
            {
                results = HoldPoints(data.MethodData as Obvifen.MMS.Entities.PointsBank.HoldPointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                if (results == null)
                {
                    results = new Obvifen.MMS.Entities.PointsBank.HoldPointsSearchResult();
                }
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }
        #endregion

        #region IssuePoints
        /// <summary>
        /// Routes to the IssuePoints overload, which answers NOT_IMPLEMENTED without any remote
        /// call.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.IssuePointsSearchResult IssuePoints(ImplementationDataObject data)
        {
            Obvifen.MMS.Entities.PointsBank.IssuePointsSearchResult results = null;
            try
            {
                results = IssuePoints(data.MethodData as Obvifen.MMS.Entities.PointsBank.IssuePointsSearchOptions, data.appData, data.iEvent);
            }
            catch (Exception ex)
            {
                if (results == null)
                {
                    results = new Obvifen.MMS.Entities.PointsBank.IssuePointsSearchResult();
                }
                Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                errorTokenParameters.Add("ExternalServiceCallName", "IxleRia");
                errorTokenParameters.Add("ErrorCode", (GetStatusCodeFromErrorMessage(ErrorFields.PROCESS_FAILURE)).ToString());
                errorTokenParameters.Add("ErrorDescription", "ProcessingError");
                results.status = PopulateStatus(ErrorFields.PROCESS_FAILURE, errorTokenParameters, true);
                EventServiceHelper.MakeLogEntry("ProcessingError", marsEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            return results;
        }

        #endregion
        #endregion
        #region Methods

        #region AccountInfo
        /// <summary>
        /// Runs validate, build and invoke in that order. A validation failure returns the empty
        /// result with only its status set, and no remote call is made.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult AccountInfo(Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult participantInfoResponse = null;
            MemberProfileRequest epsilonParticipantRequest = null;
            try
            {
                // Must come first: validation logs against marsEvent, and InitializeProviderEvent
                // reads its ClientName and uses it as the parent event.
                marsEvent = iEvent;
                //Step-1: Initialize the Response
                participantInfoResponse = InitializeAccountInfoResponse();

                // Step - 2: Validate Request
                Obvifen.MMS.Entities.Core.ServiceStatus pServiceStatus = ValidateAccountInfoRequest(participantIdentity);

                // Both sides come from the SUCCESS string. PopulateStatus parses its first token
                // as Int32 and GetStatusCodeFromErrorMessage as Int64, so equal tokens compare
                // equal after widening.
                if (pServiceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // Build the Epsilon Prep Participant BookRequest Object
                    epsilonParticipantRequest = BuildAccountInfoRequest(participantIdentity, appData);

                    // Process the Prep Participant Response
                    participantInfoResponse = ProcessAccountInfoResponse(epsilonParticipantRequest, participantIdentity, appData);
                }
                else
                {
                    // The validation status is passed through unchanged, including its detailed
                    // message.
                    participantInfoResponse.status = pServiceStatus;
                }
            }
            catch { throw; }
            // On the success path this is the object built by ProcessAccountInfoResponse, not the
            // one created by InitializeAccountInfoResponse.
            return participantInfoResponse;
        }

        /// <summary>
        /// Creates an empty result whose status stays unset until validation or processing assigns
        /// one.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult InitializeAccountInfoResponse()
        {
            Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult participantInfoResponse = null;
            try
            {
                participantInfoResponse = new Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult();
            }
            catch { throw; }
            return participantInfoResponse;
        }

        /// <summary>
        /// The only request rule is a non-blank account identifier. For example "  " or an empty
        /// string fails just like a null identity.
        /// </summary>
        private Obvifen.MMS.Entities.Core.ServiceStatus ValidateAccountInfoRequest(Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity)
        {
            Obvifen.MMS.Entities.Core.ServiceStatus pserviceStatus = null;
            try
            {
                if (participantIdentity == null || String.IsNullOrWhiteSpace(participantIdentity.accountIdentifier))
                {
                    // With an empty dictionary the replacement loop in PopulateStatus never runs,
                    // so the detail text is kept as stored, braces included.
                    pserviceStatus = PopulateStatus(ErrorFields.PARTICIPANT_ERROR, new Dictionary<string, string>(), true);
                    EventServiceHelper.MakeLogEntry("Account Info - Missing AccountIdentifier(s)", marsEvent, AppDomain.CurrentDomain.FriendlyName, "Missing AccountIdentifier(s)", Obvifen.MMS.Entities.Performance.Severity.Error);
                }
                else
                {
                    // A null parameters dictionary also skips replacement. The SUCCESS detail text
                    // goes into DetailedMessage as stored.
                    pserviceStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);
                }


            }
            catch { throw; }
            return pserviceStatus;
        }

        /// <summary>
        /// Copies the account identifier into UniqueAccountID, which is the only field set on the
        /// member-profile request. The null check leaves the field unset when no identity is given.
        /// </summary>
        private MemberProfileRequest BuildAccountInfoRequest(Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity, ApplicationData appData)
        {
            MemberProfileRequest pParticipantInfoRequest = null;
            try
            {
                pParticipantInfoRequest = new MemberProfileRequest();
                pParticipantInfoRequest.Request = new MemberProfileReq();
                if (participantIdentity != null)
                {
                    pParticipantInfoRequest.Request.UniqueAccountID = participantIdentity.accountIdentifier;
                   
                }
                

            }
            catch { throw; }
            return pParticipantInfoRequest;
        }

        /// <summary>
        /// Makes the remote call, then maps the first returned profile onto the points-bank
        /// participant shape. Identifier, balance, name, phones, product segment, email and one
        /// address are copied.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult ProcessAccountInfoResponse(MemberProfileRequest pParticipantInfoRequest, Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity, ApplicationData appData)
        {
            Obvifen.MMS.Entities.Core.ServiceStatus serviceStatus = null;
            MemberProfileResponse epsilonDemographicsResponse = null;
            // Created here rather than reused from the caller, so the caller's initialized result
            // is replaced by this one on every path that reaches processing.
            Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult participantInfoResponse = new Obvifen.MMS.Entities.PointsBank.AccountInfoSearchResult();
            try
            {
                // Step - 1: Invoke the Service and Check the Status of Service Call
                // The Invoke method never throws for call failures. Success or failure is reported
                // through serviceStatus, and the response object comes back non-null either way.
                epsilonDemographicsResponse = InvokeIxleRiaForAccountInfo(pParticipantInfoRequest, out serviceStatus);


                // A call-level failure, such as a timeout or a thrown exception, skips the remote
                // payload entirely and reports that status instead.
                if (serviceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // Additional carries the remote status. Without it the payload is not examined
                    // and the result's status stays as constructed.
                    if (epsilonDemographicsResponse != null && epsilonDemographicsResponse.MemberProfileResult != null && epsilonDemographicsResponse.MemberProfileResult.Additional != null)
                    {
                        // Step - 2: Check the Response Status from Epsilon System (To determine Success or Failure)
                        if (epsilonDemographicsResponse.MemberProfileResult.Additional.Status == "AP100")
                        {
                            // Only Profiles[0] is read. Further profiles returned for the same
                            // account are ignored.
                            if (epsilonDemographicsResponse.MemberProfileResult.Profiles != null && epsilonDemographicsResponse.MemberProfileResult.Profiles.Count > 0)
                            {
                                // Create the Mars Response Object

                                participantInfoResponse.participant = new Obvifen.MMS.Entities.PointsBank.Participant();
                                // Each nested object is created before it is filled, so later
                                // assignments never reach a null parent.
                                participantInfoResponse.participant.contactInformation = new Obvifen.MMS.Entities.Participant.IndividualInformation();
                                participantInfoResponse.participant.contactInformation.contactInformation = new Obvifen.MMS.Entities.Participant.ParticipantDemographics();
                                participantInfoResponse.participant.contactInformation.contactInformation.contactName = new Obvifen.MMS.Entities.Participant.ContactName();
                                participantInfoResponse.participant.contactInformation.contactInformation.contactNumbers = new Collection<Obvifen.MMS.Entities.Participant.ContactNumber>();
                                participantInfoResponse.participant.contactInformation.contactInformation.addresses = new Collection<Obvifen.MMS.Entities.Participant.Address>();
                                Obvifen.MMS.Entities.Participant.Address address = new Obvifen.MMS.Entities.Participant.Address();

                                // Created empty. No configuration values are copied from the
                                // profile.
                                participantInfoResponse.participant.participantConfigurations = new Obvifen.MMS.Entities.PointsBank.ParticipantConfigurations();

                                participantInfoResponse.participant.participantIdentity = new Obvifen.MMS.Entities.PointsBank.ParticipantIdentity();
                                participantInfoResponse.participant.participantIdentity.accountParms = new Collection<Obvifen.MMS.Entities.PointsBank.AccountParm>();
                                participantInfoResponse.participant.pointBalance = new Obvifen.MMS.Entities.PointsBank.ParticipantPointBalance();


                                participantInfoResponse.participant.participantIdentity.accountIdentifier = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].UniqueAccountID;


                                // The balance is carried as a string, so its format is whatever
                                // ToString gives for the profile's PointBalance value.
                                participantInfoResponse.participant.pointBalance.pointBalance = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].PointBalance.ToString();

                                participantInfoResponse.participant.contactInformation.contactInformation.contactName.lastName = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].LastName;
                                participantInfoResponse.participant.contactInformation.contactInformation.contactName.firstName = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].FirstName;
                                participantInfoResponse.participant.contactInformation.contactInformation.contactName.middleInitial = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].MiddleInitial;
                                // A phone is added only when non-empty. Business is added before
                                // Home, so a profile with both yields two entries in that order,
                                // and one with neither yields an empty collection.
                                if (epsilonDemographicsResponse.MemberProfileResult.Profiles[0].BusinessPhone != null && epsilonDemographicsResponse.MemberProfileResult.Profiles[0].BusinessPhone.Length > 0)
                                {
                                    Obvifen.MMS.Entities.Participant.ContactNumber contactNumber = new Obvifen.MMS.Entities.Participant.ContactNumber();
                                    contactNumber.phoneType = Obvifen.MMS.Entities.Participant.PhoneType.Business;
                                    contactNumber.phoneNumber = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].BusinessPhone;
                                    participantInfoResponse.participant.contactInformation.contactInformation.contactNumbers.Add(contactNumber);
                                }

                                if (epsilonDemographicsResponse.MemberProfileResult.Profiles[0].HomePhone != null && epsilonDemographicsResponse.MemberProfileResult.Profiles[0].HomePhone.Length > 0)
                                {
                                    Obvifen.MMS.Entities.Participant.ContactNumber contactNumber = new Obvifen.MMS.Entities.Participant.ContactNumber();
                                    contactNumber.phoneType = Obvifen.MMS.Entities.Participant.PhoneType.Home;
                                    contactNumber.phoneNumber = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].HomePhone;
                                    participantInfoResponse.participant.contactInformation.contactInformation.contactNumbers.Add(contactNumber);
                                }

                                // ProductCode becomes an account parameter named "ProductSegment".
                                // When it is empty, accountParms stays an empty collection.
                                if (epsilonDemographicsResponse.MemberProfileResult.Profiles[0].ProductCode != null && epsilonDemographicsResponse.MemberProfileResult.Profiles[0].ProductCode.Length > 0)
                                {
                                    Obvifen.MMS.Entities.PointsBank.AccountParm acctParms = new Obvifen.MMS.Entities.PointsBank.AccountParm();
                                    acctParms.parmName = "ProductSegment";
                                    acctParms.parmValue = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].ProductCode;
                                    participantInfoResponse.participant.participantIdentity.accountParms.Add(acctParms);
                                }
                                participantInfoResponse.participant.contactInformation.contactInformation.emailAddress = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].Email;
                                // Address fields are copied as-is, nulls included. One address is
                                // always added, even when every field is empty.
                                address.addressLine1 = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].Address1;
                                address.addressLine2 = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].Address2;
                                address.city = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].City;
                                address.stateProvince = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].StateCode;
                                address.postalCode = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].PostalCode;
                                address.countryCode = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].CountryCode;
                                participantInfoResponse.participant.contactInformation.contactInformation.addresses.Add(address);

                                // SUCCESS is set only after every field is mapped, so an exception
                                // during mapping escapes through the rethrow before any status is
                                // recorded.
                                participantInfoResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);


                            }
                        }
                        else
                        {
                            // Maps the remote status code and passes the remote StatusText through
                            // as the display message.
                            participantInfoResponse.status = GetMarsStatusFromEpsilonMemberProfileServiceResponse(epsilonDemographicsResponse.MemberProfileResult.Additional.Status, epsilonDemographicsResponse.MemberProfileResult.Additional.StatusText);
                        }
                    }
                }
                else
                {
                    // This is the status built inside the invoke method, such as the timeout
                    // message or SUBSYTEM_EXCEPTION.
                    participantInfoResponse.status = serviceStatus;
                }
            }
            catch { throw; }
            return participantInfoResponse;
        }

        /// <summary>
        /// Wraps one remote MemberProfile call in a provider event: start event, send log, timed
        /// call, done or error event, receive log. The client is closed on every path.
        /// </summary>
        private MemberProfileResponse InvokeIxleRiaForAccountInfo(MemberProfileRequest getDemographicsRequest, out Obvifen.MMS.Entities.Core.ServiceStatus serviceCallStatus)
        {
            IExternalMemberProfileClient service = null;
            MemberProfileResponse getDemographicsResponse = new MemberProfileResponse();
            // Assigned up front because an out parameter must be set on every path. The catch
            // blocks replace it on failure.
            serviceCallStatus = new Obvifen.MMS.Entities.Core.ServiceStatus();


            try
            {
                // Creates the child event with the service code "IxleRia.MemberProfile" and
                // records it in Start mode before the client exists. A failure here is caught
                // below as a subsystem exception.
                InitializeProviderEvent(marsEvent, "MemberProfile");
                service = new IExternalMemberProfileClient();
                // The whole request object is logged at Verbose before sending.
                EventServiceHelper.MakeLogEntry("Sending AccountInfo Request to IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, getDemographicsRequest, Obvifen.MMS.Entities.Performance.Severity.Verbose);

                // Resets the start time just before the call, so the recorded duration covers the
                // remote call and leaves out client creation and logging.
                providerEvent.StartDateTime = DateTime.Now;
                // Only the inner Request is sent. The response wrapper was created above, so it
                // stays non-null even if this throws.
                getDemographicsResponse.MemberProfileResult = service.MemberProfile(getDemographicsRequest.Request);
                // Stamps the end time and Done mode before the receive log, so logging time is not
                // counted in the event.
                UpdateProviderEvent(Mode.Done);

                EventServiceHelper.MakeLogEntry("Received AccountInfo Response from IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, getDemographicsResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
                // Success here means only that the call returned. The remote status inside the
                // payload is checked by the caller.
                serviceCallStatus = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
            }
            catch (TimeoutException toEx)
            {
                UpdateProviderEvent(Mode.Error);
                // UNKNOWN_ERROR is built without its detail text, so the timeout sentence added
                // next is the only detailed message.
                serviceCallStatus = PopulateStatus(ErrorFields.UNKNOWN_ERROR, null, false);
                serviceCallStatus.DetailedMessage.Add("SubSystem Epsilon GarriTix Member Profile service timed out.");
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, toEx, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);

            }
            catch (Exception ex)
            {
                // Any other failure, communication faults included, marks the event Error and
                // reports SUBSYTEM_EXCEPTION with its stored detail text.
                UpdateProviderEvent(Mode.Error);
                serviceCallStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, new Dictionary<string, string>(), true);
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            finally
            {
                // The proxy is closed, or aborted when it faulted, so its channel is released.
                CloseClient(service);
                // CloseClient handles a null client, which happens when the failure occurred
                // before the client was created.
                service = null;
            }
            // Returned on every path. After a failure MemberProfileResult is unset and the caller
            // relies on serviceCallStatus instead.
            return getDemographicsResponse;
        }

        #endregion

        #region Demographics
        /// <summary>
        /// Same validate, build and invoke order as AccountInfo, using the demographics-specific
        /// helpers.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult Demographics(Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult participantDemoResponse = null;
            MemberProfileRequest epsilonParticipantRequest = null;
            try
            {
                // Set before validation so its failure log and the provider event have the current
                // caller's event.
                marsEvent = iEvent;
                //Step-1: Initialize the Response
                participantDemoResponse = InitializeDemographicsResponse();

                // Step - 2: Validate Request
                Obvifen.MMS.Entities.Core.ServiceStatus pServiceStatus = ValidateDemographicsRequest(participantIdentity);

                // On a validation failure the remote service is never called.
                if (pServiceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // Build the Epsilon Prep Participant BookRequest Object
                    epsilonParticipantRequest = BuildDemographicsRequest(participantIdentity, appData);

                    // Process the Prep Participant Response
                    participantDemoResponse = ProcessDemographicsResponse(epsilonParticipantRequest, participantIdentity, appData);
                }
                else
                {
                    participantDemoResponse.status = pServiceStatus;
                }
            }
            catch { throw; }
            return participantDemoResponse;
        }

        /// <summary>
        /// Creates the empty result whose status is filled by validation or replaced by processing.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult InitializeDemographicsResponse()
        {
            Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult participantDemoResponse = null;
            try
            {
                participantDemoResponse = new Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult();
            }
            catch { throw; }
            return participantDemoResponse;
        }

        /// <summary>
        /// Same rule as the account-info check: the identity must exist and carry a non-blank
        /// account identifier.
        /// </summary>
        private Obvifen.MMS.Entities.Core.ServiceStatus ValidateDemographicsRequest(Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity)
        {
            Obvifen.MMS.Entities.Core.ServiceStatus pserviceStatus = null;
            try
            {
                if (participantIdentity == null || String.IsNullOrWhiteSpace(participantIdentity.accountIdentifier))
                {
                    pserviceStatus = PopulateStatus(ErrorFields.PARTICIPANT_ERROR, new Dictionary<string, string>(), true);
                    // Logs the missing identifier against marsEvent, which Demographics set just
                    // before calling this.
                    EventServiceHelper.MakeLogEntry("Demographics - Missing AccountIdentifier(s)", marsEvent, AppDomain.CurrentDomain.FriendlyName, "Missing AccountIdentifier(s)", Obvifen.MMS.Entities.Performance.Severity.Error);
                }
                else
                {
                    pserviceStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);
                }


            }
            catch { throw; }
            return pserviceStatus;
        }

        /// <summary>
        /// Builds the same member-profile request as BuildAccountInfoRequest, carrying only the
        /// account identifier.
        /// </summary>
        private MemberProfileRequest BuildDemographicsRequest(Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity, ApplicationData appData)
        {
            MemberProfileRequest pParticipantInfoRequest = null;
            try
            {
                pParticipantInfoRequest = new MemberProfileRequest();
                pParticipantInfoRequest.Request = new MemberProfileReq();
                if (participantIdentity != null)
                {
                    pParticipantInfoRequest.Request.UniqueAccountID = participantIdentity.accountIdentifier;
                    
                }
            }
            catch { throw; }
            return pParticipantInfoRequest;
        }

        /// <summary>
        /// Same remote call and status handling as ProcessAccountInfoResponse. It copies only the
        /// identifier, name, phones, email and address, with no balance, product segment or
        /// configurations.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult ProcessDemographicsResponse(MemberProfileRequest pParticipantInfoRequest, Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity, ApplicationData appData)
        {
            Obvifen.MMS.Entities.Core.ServiceStatus serviceStatus = null;
            MemberProfileResponse epsilonDemographicsResponse = null;
            Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult participantDemoResponse = new Obvifen.MMS.Entities.PointsBank.DemographicsSearchResult();
            try
            {
                // Step - 1: Invoke the Service and Check the Status of Service Call
                epsilonDemographicsResponse = InvokeIxleRiaForDemographics(pParticipantInfoRequest,out serviceStatus);

                if (serviceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    if (epsilonDemographicsResponse != null && epsilonDemographicsResponse.MemberProfileResult != null && epsilonDemographicsResponse.MemberProfileResult.Additional != null)
                    {
                        // Step - 2: Check the Response Status from Epsilon System (To determine Success or Failure)
                        if (epsilonDemographicsResponse.MemberProfileResult.Additional.Status == "AP100")
                        {
                            // Only the first profile is used.
                            if (epsilonDemographicsResponse.MemberProfileResult.Profiles != null && epsilonDemographicsResponse.MemberProfileResult.Profiles.Count > 0)
                            {
                                // Create the Mars Response Object

                                participantDemoResponse.participant = new Obvifen.MMS.Entities.PointsBank.Participant();
                                participantDemoResponse.participant.contactInformation = new Obvifen.MMS.Entities.Participant.IndividualInformation();
                                participantDemoResponse.participant.contactInformation.contactInformation = new Obvifen.MMS.Entities.Participant.ParticipantDemographics();
                                participantDemoResponse.participant.contactInformation.contactInformation.contactName = new Obvifen.MMS.Entities.Participant.ContactName();
                                participantDemoResponse.participant.contactInformation.contactInformation.contactNumbers = new Collection<Obvifen.MMS.Entities.Participant.ContactNumber>();
                                participantDemoResponse.participant.contactInformation.contactInformation.addresses = new Collection<Obvifen.MMS.Entities.Participant.Address>();
                                Obvifen.MMS.Entities.Participant.Address address = new Obvifen.MMS.Entities.Participant.Address();

                                
                                // The identity is created without an accountParms collection,
                                // unlike AccountInfo, because no parameters are copied here.
                                participantDemoResponse.participant.participantIdentity = new Obvifen.MMS.Entities.PointsBank.ParticipantIdentity();


                                participantDemoResponse.participant.participantIdentity.accountIdentifier = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].UniqueAccountID;


                                participantDemoResponse.participant.contactInformation.contactInformation.contactName.lastName = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].LastName;
                                participantDemoResponse.participant.contactInformation.contactInformation.contactName.firstName = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].FirstName;
                                participantDemoResponse.participant.contactInformation.contactInformation.contactName.middleInitial = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].MiddleInitial;
                                // Business then Home, each only when non-empty, so contactNumbers
                                // holds zero, one or two entries.
                                if (epsilonDemographicsResponse.MemberProfileResult.Profiles[0].BusinessPhone != null && epsilonDemographicsResponse.MemberProfileResult.Profiles[0].BusinessPhone.Length > 0)
                                {
                                    Obvifen.MMS.Entities.Participant.ContactNumber contactNumber = new Obvifen.MMS.Entities.Participant.ContactNumber();
                                    contactNumber.phoneType = Obvifen.MMS.Entities.Participant.PhoneType.Business;
                                    contactNumber.phoneNumber = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].BusinessPhone;
                                    participantDemoResponse.participant.contactInformation.contactInformation.contactNumbers.Add(contactNumber);
                                }

                                if (epsilonDemographicsResponse.MemberProfileResult.Profiles[0].HomePhone != null && epsilonDemographicsResponse.MemberProfileResult.Profiles[0].HomePhone.Length > 0)
                                {
                                    Obvifen.MMS.Entities.Participant.ContactNumber contactNumber = new Obvifen.MMS.Entities.Participant.ContactNumber();
                                    contactNumber.phoneType = Obvifen.MMS.Entities.Participant.PhoneType.Home;
                                    contactNumber.phoneNumber = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].HomePhone;
                                    participantDemoResponse.participant.contactInformation.contactInformation.contactNumbers.Add(contactNumber);
                                }
                                participantDemoResponse.participant.contactInformation.contactInformation.emailAddress = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].Email;
                                address.addressLine1 = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].Address1;
                                address.addressLine2 = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].Address2;
                                address.city = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].City;
                                address.stateProvince = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].StateCode;
                                address.postalCode = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].PostalCode;
                                address.countryCode = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].CountryCode;
                                // A single address is always added, even when all of its fields
                                // came back null.
                                participantDemoResponse.participant.contactInformation.contactInformation.addresses.Add(address);

                                participantDemoResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);


                            }
                        }
                        else
                        {
                            // The remote StatusText becomes the display message of the mapped
                            // status.
                            participantDemoResponse.status = GetMarsStatusFromEpsilonMemberProfileServiceResponse(epsilonDemographicsResponse.MemberProfileResult.Additional.Status, epsilonDemographicsResponse.MemberProfileResult.Additional.StatusText);
                        }
                    }
                }
                else
                {
                    participantDemoResponse.status = serviceStatus;
                }
                // Returns from inside the try. The catch only rethrows, so there is no separate
                // return after it.
                return participantDemoResponse;
            }
            catch { throw; }
        }

        /// <summary>
        /// Same call pattern and error mapping as InvokeIxleRiaForAccountInfo, using the same
        /// MemberProfile operation.
        /// </summary>
        private MemberProfileResponse InvokeIxleRiaForDemographics(MemberProfileRequest getDemographicsRequest, out Obvifen.MMS.Entities.Core.ServiceStatus serviceCallStatus)
        {
            IExternalMemberProfileClient service = null;
            MemberProfileResponse getDemographicsResponse = new MemberProfileResponse();
            serviceCallStatus = new Obvifen.MMS.Entities.Core.ServiceStatus();


            try
            {
                // Uses the same "MemberProfile" operation name as the account-info call, so both
                // produce events under the same service code.
                InitializeProviderEvent(marsEvent, "MemberProfile");
                service = new IExternalMemberProfileClient();
                EventServiceHelper.MakeLogEntry("Sending Demographics Request to IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, getDemographicsRequest, Obvifen.MMS.Entities.Performance.Severity.Verbose);

                // Restarts the clock after setup so the event measures only the remote call.
                providerEvent.StartDateTime = DateTime.Now;
                getDemographicsResponse.MemberProfileResult = service.MemberProfile(getDemographicsRequest.Request);
                UpdateProviderEvent(Mode.Done);

                EventServiceHelper.MakeLogEntry("Received Demographics Response from IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, getDemographicsResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
                serviceCallStatus = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
            }
            catch (TimeoutException toEx)
            {
                UpdateProviderEvent(Mode.Error);
                // Built without detail text, so the fixed timeout sentence is the only entry in
                // DetailedMessage.
                serviceCallStatus = PopulateStatus(ErrorFields.UNKNOWN_ERROR, null, false);
                serviceCallStatus.DetailedMessage.Add("SubSystem Epsilon GarriTix Member Profile service timed out.");
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, toEx, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);

            }
            catch (Exception ex)
            {
                UpdateProviderEvent(Mode.Error);
                serviceCallStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, new Dictionary<string, string>(), true);
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            finally
            {
                // Runs on success and failure alike. A null client is ignored.
                CloseClient(service);
                service = null;
            }
            return getDemographicsResponse;
        }

        #endregion
        #region PointBalance
        /// <summary>
        /// Same validate, build and invoke order as AccountInfo. The only payload kept is the
        /// identifier and the point balance.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult PointBalance(Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult pointBalanceResponse = null;
            MemberProfileRequest epsilonParticipantRequest = null;
            try
            {
                // Stored first, because validation logging and the provider event depend on it.
                marsEvent = iEvent;
                //Step-1: Initialize the Response
                pointBalanceResponse = InitializePointBalanceResponse();

                // Step - 2: Validate Request
                Obvifen.MMS.Entities.Core.ServiceStatus pServiceStatus = ValidatePointBalanceRequest(participantIdentity);

                // A failed validation returns without a remote call, with that status on the empty
                // result.
                if (pServiceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // Build the Epsilon Prep Participant BookRequest Object
                    epsilonParticipantRequest = BuildPointBalanceRequest(participantIdentity, appData);

                    // Process the Prep Participant Response
                    pointBalanceResponse = ProcessPointBalanceResponse(epsilonParticipantRequest, participantIdentity, appData);
                }
                else
                {
                    pointBalanceResponse.status = pServiceStatus;
                }
            }
            catch { throw; }
            return pointBalanceResponse;
        }

        /// <summary>
        /// Returns an empty result whose status is set later.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult InitializePointBalanceResponse()
        {
            Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult pointBalanceResponse = null;
            try
            {
                pointBalanceResponse = new Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult();
            }
            catch { throw; }
            return pointBalanceResponse;
        }

        /// <summary>
        /// Accepts only a non-null identity with a non-blank account identifier.
        /// </summary>
        private Obvifen.MMS.Entities.Core.ServiceStatus ValidatePointBalanceRequest(Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity)
        {
            Obvifen.MMS.Entities.Core.ServiceStatus pserviceStatus = null;
            try
            {
                if (participantIdentity == null || String.IsNullOrWhiteSpace(participantIdentity.accountIdentifier))
                {
                    pserviceStatus = PopulateStatus(ErrorFields.PARTICIPANT_ERROR, new Dictionary<string, string>(), true);
                    EventServiceHelper.MakeLogEntry("PointBalance - Missing AccountIdentifier(s)", marsEvent, AppDomain.CurrentDomain.FriendlyName, "Missing AccountIdentifier(s)", Obvifen.MMS.Entities.Performance.Severity.Error);
                }
                else
                {
                    pserviceStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);
                }


            }
            catch { throw; }
            return pserviceStatus;
        }

        /// <summary>
        /// Builds the member-profile request from the account identifier only.
        /// </summary>
        private MemberProfileRequest BuildPointBalanceRequest(Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity, ApplicationData appData)
        {
            MemberProfileRequest pParticipantInfoRequest = null;
            try
            {
                pParticipantInfoRequest = new MemberProfileRequest();
                pParticipantInfoRequest.Request = new MemberProfileReq();
                if (participantIdentity != null)
                {
                    pParticipantInfoRequest.Request.UniqueAccountID = participantIdentity.accountIdentifier;
                    
                }
            }
            catch { throw; }
            return pParticipantInfoRequest;
        }

        /// <summary>
        /// Calls the member-profile service and keeps only the account identifier and balance from
        /// the first profile.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult ProcessPointBalanceResponse(MemberProfileRequest pParticipantInfoRequest, Obvifen.MMS.Entities.PointsBank.ParticipantIdentity participantIdentity, ApplicationData appData)
        {
            Obvifen.MMS.Entities.Core.ServiceStatus serviceStatus = null;
            MemberProfileResponse epsilonDemographicsResponse = null;
            Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult pointBalanceResponse = new Obvifen.MMS.Entities.PointsBank.PointBalanceSearchResult();
            try
            {
                // Step - 1: Invoke the Service and Check the Status of Service Call
                epsilonDemographicsResponse = InvokeIxleRiaForPointBalance(pParticipantInfoRequest, out serviceStatus);


                if (serviceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    if (epsilonDemographicsResponse != null && epsilonDemographicsResponse.MemberProfileResult != null && epsilonDemographicsResponse.MemberProfileResult.Additional != null)
                    {
                        // Step - 2: Check the Response Status from Epsilon System (To determine Success or Failure)
                        if (epsilonDemographicsResponse.MemberProfileResult.Additional.Status == "AP100")
                        {
                            if (epsilonDemographicsResponse.MemberProfileResult.Profiles != null && epsilonDemographicsResponse.MemberProfileResult.Profiles.Count > 0)
                            {
                                // Create the Mars Response Object

                                pointBalanceResponse.participant = new Obvifen.MMS.Entities.PointsBank.Participant();
                                // Only the identity and balance objects are created. Contact
                                // information and configurations stay null in this result.
                                pointBalanceResponse.participant.participantIdentity = new Obvifen.MMS.Entities.PointsBank.ParticipantIdentity();
                                pointBalanceResponse.participant.pointBalance = new Obvifen.MMS.Entities.PointsBank.ParticipantPointBalance();


                                pointBalanceResponse.participant.participantIdentity.accountIdentifier = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].UniqueAccountID;


                                // The balance is returned as text produced by ToString on the
                                // profile value.
                                pointBalanceResponse.participant.pointBalance.pointBalance = epsilonDemographicsResponse.MemberProfileResult.Profiles[0].PointBalance.ToString();

                                // SUCCESS is set only after both fields are copied.
                                pointBalanceResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);


                            }
                        }
                        else
                        {
                            // Non-success remote codes are mapped through the member-profile
                            // switch, with StatusText as the display message.
                            pointBalanceResponse.status = GetMarsStatusFromEpsilonMemberProfileServiceResponse(epsilonDemographicsResponse.MemberProfileResult.Additional.Status, epsilonDemographicsResponse.MemberProfileResult.Additional.StatusText);
                        }
                    }
                }
                else
                {
                    pointBalanceResponse.status = serviceStatus;
                }
                return pointBalanceResponse;
            }
            catch { throw; }
        }

        /// <summary>
        /// Same call pattern and error mapping as InvokeIxleRiaForAccountInfo.
        /// </summary>
        private MemberProfileResponse InvokeIxleRiaForPointBalance(MemberProfileRequest getDemographicsRequest, out Obvifen.MMS.Entities.Core.ServiceStatus serviceCallStatus)
        {
            IExternalMemberProfileClient service = null;
            MemberProfileResponse getDemographicsResponse = new MemberProfileResponse();
            serviceCallStatus = new Obvifen.MMS.Entities.Core.ServiceStatus();


            try
            {
                // Shares the "MemberProfile" service code with the other two profile lookups, so
                // the three are not told apart by event service id.
                InitializeProviderEvent(marsEvent, "MemberProfile");
                service = new IExternalMemberProfileClient();
                EventServiceHelper.MakeLogEntry("Sending PointBalance Request to IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, getDemographicsRequest, Obvifen.MMS.Entities.Performance.Severity.Verbose);

                // Resets the start so only the remote call is timed.
                providerEvent.StartDateTime = DateTime.Now;
                getDemographicsResponse.MemberProfileResult = service.MemberProfile(getDemographicsRequest.Request);
                UpdateProviderEvent(Mode.Done);

                EventServiceHelper.MakeLogEntry("Received PointBalance Response from IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, getDemographicsResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
                serviceCallStatus = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
            }
            catch (TimeoutException toEx)
            {
                UpdateProviderEvent(Mode.Error);
                // Timeout detail comes solely from the fixed sentence added next.
                serviceCallStatus = PopulateStatus(ErrorFields.UNKNOWN_ERROR, null, false);
                serviceCallStatus.DetailedMessage.Add("SubSystem Epsilon GarriTix Member Profile service timed out.");
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, toEx, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);

            }
            catch (Exception ex)
            {
                UpdateProviderEvent(Mode.Error);
                serviceCallStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, new Dictionary<string, string>(), true);
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            finally
            {
                // Closes or aborts the client whether the call succeeded or not.
                CloseClient(service);
                service = null;
            }
            return getDemographicsResponse;
        }


        #endregion

        #region RedeemPoints
        /// <summary>
        /// Validates the catalog item, builds the order request, then fills the caller's result
        /// through ProcessRedeemPointsResponse by reference.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchResult RedeemPoints(Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchResult redeemPointsResponse = null;
            try
            {

                // Must precede validation, which logs invalid catalog numbers against marsEvent.
                marsEvent = iEvent;
                redeemPointsResponse = InitializeRedeemPointsResponse();
                // Step - 2: Validate Request
                Obvifen.MMS.Entities.Core.ServiceStatus pServiceStatus = ValidateRedeemPointsRequest(searchOptions);
                if (pServiceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // The request is built only after validation, so items[0].catalogInformation,
                    // when present, has a catalog number that names an EpsilonCategory member.
                    CreateQRTOLTOrderRequest epsilonRedeemPointsRequest = BuildRedeemPointsRequest(searchOptions, appData);
                    // Passed by ref, although the method only sets properties on the same object.
                    ProcessRedeemPointsResponse(epsilonRedeemPointsRequest, ref redeemPointsResponse);
                }
                else
                {
                    redeemPointsResponse.status = pServiceStatus;
                }
            }
            catch { throw; }
            return redeemPointsResponse;
        }

        /// <summary>
        /// Creates the empty result that processing fills in place.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchResult InitializeRedeemPointsResponse()
        {
            Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchResult redeemPointsResponse = null;
            try
            {
                redeemPointsResponse = new Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchResult();
            }
            catch { throw; }
            return redeemPointsResponse;
        }

        /// <summary>
        /// Translates redemption options into one order. It maps the order id, point amount,
        /// optional trip and cash parameters, the first item's quantity, fee and catalog category,
        /// then the dollar value of points used.
        /// </summary>
        private CreateQRTOLTOrderRequest BuildRedeemPointsRequest(Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchOptions searchOptions, ApplicationData appData)
        {
            CreateQRTOLTOrderRequest redeemPointsEpsilonRequest = null;
            try
            {
                redeemPointsEpsilonRequest = new CreateQRTOLTOrderRequest();
                redeemPointsEpsilonRequest.order = new QRTOLTOrder();
                // searchOptions itself is read without a check. A null value throws here and
                // reaches the public wrapper's catch.
                if (searchOptions.participantIdentity != null )
                {
                    redeemPointsEpsilonRequest.order.ParticipantId = searchOptions.participantIdentity.accountIdentifier;
                }
                if (searchOptions.redemptionDetails != null)
                {
                    if (searchOptions.redemptionDetails.orderInformation != null)
                    {
                        Int32 intValue;
                        // A missing or non-numeric currentOrderId becomes 0, and the field is
                        // still marked as specified. For example "A12" is sent as 0.
                        redeemPointsEpsilonRequest.order.OrderID1FS = Int32.TryParse(searchOptions.redemptionDetails.orderInformation.currentOrderId, out intValue) ? intValue : 0;
                        // Specified flags tell the serializer to include the matching value. Each
                        // flag is set together with its field.
                        redeemPointsEpsilonRequest.order.OrderID1FSSpecified = true;
                    }
                    if (searchOptions.redemptionDetails.redemptionInformation != null)
                    {
                        // These locals default to zero, so a missing parameter, fee or quantity
                        // contributes 0 to the dollar-value calculation below.
                        decimal pointPaymentAmount = 0;
                        Int32 itemQuantity = 0;
                        decimal itemFee = 0;
                        redeemPointsEpsilonRequest.order.ItemPoints = Convert.ToDouble(searchOptions.redemptionDetails.redemptionInformation.pointAmount);
                        redeemPointsEpsilonRequest.order.ItemPointsSpecified = true;
                        // If tripurl, tripId, SupplementalCashDollarAmount, PointPaymentDollarAmount exist then populate it
                        if (searchOptions.redemptionDetails.redemptionInformation.redeemParms != null && searchOptions.redemptionDetails.redemptionInformation.redeemParms.Count > 0)
                        {
                            // Lookups are case-insensitive and take the first matching parameter.
                            // An absent name yields null, which the checks below skip.
                            string itineraryURL = getAccountParmValue(searchOptions.redemptionDetails.redemptionInformation.redeemParms, "TRIP_URL");
                            string tripId = getAccountParmValue(searchOptions.redemptionDetails.redemptionInformation.redeemParms, "TRIP_ID");
                            string supplementalCashDollarAmount = getAccountParmValue(searchOptions.redemptionDetails.redemptionInformation.redeemParms, "SupplementalCashDollarAmount");
                            string PointPaymentDollarAmount = getAccountParmValue(searchOptions.redemptionDetails.redemptionInformation.redeemParms, "PointPaymentDollarAmount");
                            if (!string.IsNullOrWhiteSpace(itineraryURL))
                            {
                                redeemPointsEpsilonRequest.order.ItineraryURL = itineraryURL;
                            }
                            if (!string.IsNullOrWhiteSpace(tripId))
                            {
                                redeemPointsEpsilonRequest.order.TripId = tripId;
                            }
                            double supplementalCash;
                            // The value is sent only when it parses as a double. For example
                            // "12.50" becomes 12.5, while "n/a" leaves DollarAmountRedeemed unset
                            // and its flag false.
                            if (!string.IsNullOrWhiteSpace(supplementalCashDollarAmount) && double.TryParse(supplementalCashDollarAmount, out supplementalCash))
                            {
                                redeemPointsEpsilonRequest.order.DollarAmountRedeemed = supplementalCash;
                                redeemPointsEpsilonRequest.order.DollarAmountRedeemedSpecified = true;
                            }
                            if (!string.IsNullOrWhiteSpace(PointPaymentDollarAmount))
                            {
                                // Parses with the current culture. An unparsable value leaves the
                                // amount at 0.
                                pointPaymentAmount = decimal.TryParse(PointPaymentDollarAmount, out pointPaymentAmount) ? pointPaymentAmount : 0;
                            }

                        }
                        // Only items[0] is read. Quantity, fee and category from any further items
                        // are ignored.
                        if ( searchOptions.redemptionDetails.items != null && searchOptions.redemptionDetails.items.Count > 0)
                        {
                            if(searchOptions.redemptionDetails.items[0].itemInformation !=  null)
                            {
                                // A non-numeric quantity becomes 0 but is still sent as specified.
                                // That also zeroes the fee term of the calculation below.
                                redeemPointsEpsilonRequest.order.ItemQuantity = Int32.TryParse(searchOptions.redemptionDetails.items[0].itemInformation.quantity, out itemQuantity) ? itemQuantity : 0;
                                redeemPointsEpsilonRequest.order.ItemQuantitySpecified = true;
                            }
                            if (searchOptions.redemptionDetails.items[0].pricingInformation != null)
                            {
                                // billableComponents is enumerated without a null check once
                                // pricingInformation exists.
                                foreach (Obvifen.MMS.Entities.Billing.BillableComponent billableComponent in searchOptions.redemptionDetails.items[0].pricingInformation.billableComponents)
                                {
                                    // Only the first component named "C_CLINTFEE" counts. The
                                    // break stops at that first match.
                                    if (billableComponent.componentName == "C_CLINTFEE")
                                    {
                                        // An unparsable fee becomes 0, so the calculation below
                                        // then subtracts nothing.
                                        itemFee = Decimal.TryParse(billableComponent.componentValue, out itemFee) ? itemFee : 0;
                                        break;
                                    }
                                }
                            }
                            if (searchOptions.redemptionDetails.items[0].catalogInformation != null)
                            {
                                // The catalog number is sent as the travel product id as well as
                                // being used for the category.
                                redeemPointsEpsilonRequest.order.TravelProductId = searchOptions.redemptionDetails.items[0].catalogInformation.catalogItemNumber;
                                // Enum.IsDefined with a string matches member names exactly, case
                                // included, so a name that differs only in case is not mapped.
                                // Validation rejects such names earlier.
                                if (Enum.IsDefined(typeof(EpsilonCategory), searchOptions.redemptionDetails.items[0].catalogInformation.catalogItemNumber))
                                {
                                    redeemPointsEpsilonRequest.order.Category = (EpsilonCategory)Enum.Parse(typeof(EpsilonCategory), searchOptions.redemptionDetails.items[0].catalogInformation.catalogItemNumber);
                                    redeemPointsEpsilonRequest.order.CategorySpecified = true;
                                }
                            }
                        }
                        // Subtracts the per-item fee times quantity from the point payment amount.
                        // For example PointPaymentDollarAmount "150.00", C_CLINTFEE "25" and
                        // quantity "2" give 150 - 25 × 2 = 100. Missing parameters give 0 - 0 = 0,
                        // and the result can be negative.
                        redeemPointsEpsilonRequest.order.DollarValueOfPointsUsed = pointPaymentAmount -  (itemFee* itemQuantity);
                        // Flagged even when all inputs were absent, so a computed 0 is still sent.
                        redeemPointsEpsilonRequest.order.DollarValueOfPointsUsedSpecified = true;
                    }
                }
            }
            catch { throw; }
            return redeemPointsEpsilonRequest;
        }

        /// <summary>
        /// Sends the order and writes either the remote order id with SUCCESS, or a mapped error
        /// status, onto the caller's result.
        /// </summary>
        private void ProcessRedeemPointsResponse(CreateQRTOLTOrderRequest pRedeemPointsRequest, ref Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchResult redeemPointsResponse)
        {
            try
            {
                Obvifen.MMS.Entities.Core.ServiceStatus serviceStatus;
                CreateQRTOLTOrderResponse epsilonRedeemPointsResponse = InvokeIxleRiaForRedeemPoints(pRedeemPointsRequest, out serviceStatus);
                // A call failure skips the payload and copies the call status, such as a timeout
                // or SUBSYTEM_EXCEPTION.
                if (serviceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // The invoke method pre-creates CreateQRTOLTOrderResult. A null result here
                    // means the service itself returned null, and the status then stays unset.
                    if (epsilonRedeemPointsResponse != null && epsilonRedeemPointsResponse.CreateQRTOLTOrderResult != null)
                    {
                        // "S000" is the only success code from the order service. Any other code
                        // goes to the travel-service mapper with the remote StatusMessage.
                        if (epsilonRedeemPointsResponse.CreateQRTOLTOrderResult.StatusCode == "S000")
                        {
                            redeemPointsResponse.transactionInformation = new Obvifen.MMS.Entities.PointsBank.TransactionInformation();
                            // The remote VaultOrderId, as text, becomes the transaction reference
                            // the caller keeps for later cancel or return requests.
                            redeemPointsResponse.transactionInformation.transactionReferenceCode = epsilonRedeemPointsResponse.CreateQRTOLTOrderResult.VaultOrderId.ToString();
                            redeemPointsResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
                        }
                        else
                        {
                            // Codes of the form "E" plus digits are looked up among the
                            // ErrorFields codes. Anything else becomes SUBSYTEM_EXCEPTION.
                            redeemPointsResponse.status = GetMarsStatusFromGarriTixEpsilonTravelServiceResponse(epsilonRedeemPointsResponse.CreateQRTOLTOrderResult.StatusCode, epsilonRedeemPointsResponse.CreateQRTOLTOrderResult.StatusMessage);
                        }
                    }
                }
                else
                {
                    redeemPointsResponse.status = serviceStatus;
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Performs one CreateQRTOLTOrder call wrapped in a provider event, reporting call failures
        /// through serviceCallStatus instead of throwing.
        /// </summary>
        private CreateQRTOLTOrderResponse InvokeIxleRiaForRedeemPoints(CreateQRTOLTOrderRequest pRedeemPointsRequest, out Obvifen.MMS.Entities.Core.ServiceStatus serviceCallStatus)
        {
            IUSBankEpsilonTravelServiceClient service = null;
            CreateQRTOLTOrderResponse epsilonRedeemResponse = new CreateQRTOLTOrderResponse();
            // Pre-created so the returned wrapper and its result are never null, even when the
            // call fails before assigning one.
            epsilonRedeemResponse.CreateQRTOLTOrderResult = new OrderResponse();

            serviceCallStatus = new Obvifen.MMS.Entities.Core.ServiceStatus();


            try
            {
                // Service code becomes "IxleRia.CreateQRTOLTOrder". The event is recorded in Start
                // mode before the client is created.
                InitializeProviderEvent(marsEvent, "CreateQRTOLTOrder");
                service = new IUSBankEpsilonTravelServiceClient();
                EventServiceHelper.MakeLogEntry("Sending RedeemPoints Request to IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, pRedeemPointsRequest, Obvifen.MMS.Entities.Performance.Severity.Verbose);

                // Restarts the event clock just before the call so setup and logging are not
                // timed.
                providerEvent.StartDateTime = DateTime.Now;
                // Only the inner order is sent. If this throws, the pre-created empty
                // OrderResponse remains in the wrapper.
                epsilonRedeemResponse.CreateQRTOLTOrderResult = service.CreateQRTOLTOrder(pRedeemPointsRequest.order);
                UpdateProviderEvent(Mode.Done);

                EventServiceHelper.MakeLogEntry("Received RedeemPoints Response from IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, epsilonRedeemResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
                serviceCallStatus = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
            }
            catch (TimeoutException toEx)
            {
                UpdateProviderEvent(Mode.Error);
                // Built without detail text, so the fixed timeout sentence added next is the only
                // detailed message.
                serviceCallStatus = PopulateStatus(ErrorFields.UNKNOWN_ERROR, null, false);
                serviceCallStatus.DetailedMessage.Add("SubSystem Vault Common Component Service timed out.");
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, toEx, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);

            }
            catch (Exception ex)
            {
                UpdateProviderEvent(Mode.Error);
                // Other failures report SUBSYTEM_EXCEPTION with its stored detail text, after
                // marking the event Error.
                serviceCallStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, new Dictionary<string, string>(), true);
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            finally
            {
                // Runs on every path so the client channel is released.
                CloseClient(service);
                service = null;
            }
            return epsilonRedeemResponse;
        }

        /// <summary>
        /// Checks the catalog item number only when searchOptions has a first item with catalog
        /// information. Every other shape, including a null searchOptions or no items, returns
        /// SUCCESS.
        /// </summary>
        private Obvifen.MMS.Entities.Core.ServiceStatus ValidateRedeemPointsRequest(Obvifen.MMS.Entities.PointsBank.RedeemPointsSearchOptions searchOptions)
        {
            Obvifen.MMS.Entities.Core.ServiceStatus pserviceStatus = null;
            try
            {
                if (searchOptions != null && searchOptions.redemptionDetails != null && searchOptions.redemptionDetails.items != null && searchOptions.redemptionDetails.items.Count > 0 && searchOptions.redemptionDetails.items[0].catalogInformation != null)
                {
                    // IsNullOrEmpty lets a whitespace-only number through to the enum check below,
                    // where it fails as invalid instead of missing.
                    if (String.IsNullOrEmpty(searchOptions.redemptionDetails.items[0].catalogInformation.catalogItemNumber))
                    {
                        Dictionary<string, string> errorTokenParameters = new Dictionary<string, string>();
                        // Replaces the RequiredFieldName placeholder in the MISSING_REQUIRED_FIELD
                        // detail text and strips its braces.
                        errorTokenParameters.Add("RequiredFieldName", "catalogItemNumber");
                        pserviceStatus = PopulateStatus(ErrorFields.MISSING_REQUIRED_FIELD, errorTokenParameters, true);
                        EventServiceHelper.MakeLogEntry("RedeemPoints - catalogItemNumber", marsEvent, AppDomain.CurrentDomain.FriendlyName, "Missing catalogItemNumber", Obvifen.MMS.Entities.Performance.Severity.Error);
                        // Returns at once, so the success default below is not reached.
                        return pserviceStatus;
                    }
                    else if (!Enum.IsDefined(typeof(EpsilonCategory), searchOptions.redemptionDetails.items[0].catalogInformation.catalogItemNumber))
                    {
                        // Built without stored detail text so the message naming the rejected
                        // value is the only detail. For example "Cruise" yields "catalogItemNumber
                        // 'Cruise' is invalid…".
                        pserviceStatus = PopulateStatus(ErrorFields.DATA_VALIDATION_ERROR, null, false);
                        pserviceStatus.DetailedMessage.Add("catalogItemNumber '" + searchOptions.redemptionDetails.items[0].catalogInformation.catalogItemNumber + "' is invalid. It must exist in one of the values(Air, Hotel, Car, TT, QRT, QRTDollarsOff) accepted by Epsilon.");
                        EventServiceHelper.MakeLogEntry("RedeemPoints - catalogItemNumber", marsEvent, AppDomain.CurrentDomain.FriendlyName, "Invalid catalogItemNumber", Obvifen.MMS.Entities.Performance.Severity.Error);
                        return pserviceStatus;
                    }
                }
                // Still null only when no rule rejected the request, so this is the success
                // default.
                if (pserviceStatus == null)
                {
                    pserviceStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);
                }
            }
            catch { throw; }
            return pserviceStatus;
        }

        #endregion

        #region CancelPoints
        /// <summary>
        /// Builds a cancel request from the original order id and sends it. There is no validation
        /// step.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.CancelPointsSearchResult CancelPoints(Obvifen.MMS.Entities.PointsBank.CancelPointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.CancelPointsSearchResult cancelPointsResponse = null;
            try
            {
                // Set first so the provider event created during the call has the current parent
                // event.
                marsEvent = iEvent;

                cancelPointsResponse = InitializeCancelPointsResponse();
                // Step - 2: Validate Request
                Obvifen.MMS.Entities.Core.ServiceStatus pServiceStatus = GetSuccessStatus();
                if (pServiceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    CancelQRTOLTOrderRequest epsilonCancelPointsRequest = BuildCancelPointsRequest(searchOptions, appData);
                    ProcessCancelPointsResponse(epsilonCancelPointsRequest, ref cancelPointsResponse);
                }
                else
                {
                    cancelPointsResponse.status = pServiceStatus;
                }
            }
            catch { throw; }
            return cancelPointsResponse;
        }

        /// <summary>
        /// Creates the empty result that processing fills in place.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.CancelPointsSearchResult InitializeCancelPointsResponse()
        {
            Obvifen.MMS.Entities.PointsBank.CancelPointsSearchResult cancelPointsResponse = null;
            try
            {
                cancelPointsResponse = new Obvifen.MMS.Entities.PointsBank.CancelPointsSearchResult();
            }
            catch { throw; }
            return cancelPointsResponse;
        }

        /// <summary>
        /// Only the original order id is carried. searchOptions is read without a null check, so a
        /// null value throws into the wrapper's catch.
        /// </summary>
        private CancelQRTOLTOrderRequest BuildCancelPointsRequest(Obvifen.MMS.Entities.PointsBank.CancelPointsSearchOptions searchOptions, ApplicationData appData)
        {
            CancelQRTOLTOrderRequest cancelPointsEpsilonRequest = null;
            try
            {
                cancelPointsEpsilonRequest = new CancelQRTOLTOrderRequest();
                // When either level is missing, orderID1FS keeps its default and that value is
                // sent.
                if (searchOptions.cancelDetails != null && searchOptions.cancelDetails.cancelOrderInformation != null)
                {
                    Int32 intValue;
                    // A non-numeric originalOrderId is sent as 0. For example "ORD-9" becomes 0
                    // and "9042" becomes 9042.
                    cancelPointsEpsilonRequest.orderID1FS = Int32.TryParse(searchOptions.cancelDetails.cancelOrderInformation.originalOrderId, out intValue) ? intValue : 0;
                 
                }
            }
            catch { throw; }
            return cancelPointsEpsilonRequest;
        }

        /// <summary>
        /// Sends the cancel request and writes the returned order id and SUCCESS, or a mapped
        /// error, onto the caller's result.
        /// </summary>
        private void ProcessCancelPointsResponse(CancelQRTOLTOrderRequest pCancelPointsRequest, ref Obvifen.MMS.Entities.PointsBank.CancelPointsSearchResult cancelPointsResponse)
        {
            try
            {
                Obvifen.MMS.Entities.Core.ServiceStatus serviceStatus;
                CancelQRTOLTOrderResponse epsilonCancelPointsResponse = InvokeIxleRiaForCancelPoints(pCancelPointsRequest, out serviceStatus);
                // Call-level failures are copied through without reading the payload.
                if (serviceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    if (epsilonCancelPointsResponse != null && epsilonCancelPointsResponse.CancelQRTOLTOrderResult != null)
                    {
                        // "S000" is the only success code. Other codes go through the
                        // travel-service mapper with StatusMessage as the display text.
                        if (epsilonCancelPointsResponse.CancelQRTOLTOrderResult.StatusCode == "S000")
                        {
                            cancelPointsResponse.transactionInformation = new Obvifen.MMS.Entities.PointsBank.TransactionInformation();
                            // The reference returned is the VaultOrderId from the cancel response,
                            // as text.
                            cancelPointsResponse.transactionInformation.transactionReferenceCode = epsilonCancelPointsResponse.CancelQRTOLTOrderResult.VaultOrderId.ToString();
                            cancelPointsResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
                        }
                        else
                        {
                            cancelPointsResponse.status = GetMarsStatusFromGarriTixEpsilonTravelServiceResponse(epsilonCancelPointsResponse.CancelQRTOLTOrderResult.StatusCode, epsilonCancelPointsResponse.CancelQRTOLTOrderResult.StatusMessage);
                        }
                    }
                }
                else
                {
                    cancelPointsResponse.status = serviceStatus;
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Performs one CancelQRTOLTOrder call in a timed provider event, reporting failures
        /// through serviceCallStatus.
        /// </summary>
        private CancelQRTOLTOrderResponse InvokeIxleRiaForCancelPoints(CancelQRTOLTOrderRequest pCancelPointsRequest, out Obvifen.MMS.Entities.Core.ServiceStatus serviceCallStatus)
        {
            IUSBankEpsilonTravelServiceClient service = null;
            CancelQRTOLTOrderResponse epsilonCancelPointsResponse = new CancelQRTOLTOrderResponse();
            // Pre-created so the result is non-null even when the call throws.
            epsilonCancelPointsResponse.CancelQRTOLTOrderResult = new OrderResponse();

            serviceCallStatus = new Obvifen.MMS.Entities.Core.ServiceStatus();


            try
            {
                // The event's service code becomes "IxleRia.CancelQRTOLTOrder".
                InitializeProviderEvent(marsEvent, "CancelQRTOLTOrder");
                service = new IUSBankEpsilonTravelServiceClient();
                EventServiceHelper.MakeLogEntry("Sending CancelPoints Request to IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, pCancelPointsRequest, Obvifen.MMS.Entities.Performance.Severity.Verbose);

                providerEvent.StartDateTime = DateTime.Now;
                // Only the numeric order id is sent. The request wrapper carries nothing else.
                epsilonCancelPointsResponse.CancelQRTOLTOrderResult = service.CancelQRTOLTOrder(pCancelPointsRequest.orderID1FS);
                UpdateProviderEvent(Mode.Done);

                EventServiceHelper.MakeLogEntry("Received CancelPoints Response from IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, epsilonCancelPointsResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
                serviceCallStatus = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
            }
            catch (TimeoutException toEx)
            {
                UpdateProviderEvent(Mode.Error);
                // Timeout reports UNKNOWN_ERROR with the fixed sentence as its only detail.
                serviceCallStatus = PopulateStatus(ErrorFields.UNKNOWN_ERROR, null, false);
                serviceCallStatus.DetailedMessage.Add("SubSystem Vault Common Component Service timed out.");
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, toEx, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);

            }
            catch (Exception ex)
            {
                UpdateProviderEvent(Mode.Error);
                // Non-timeout failures report SUBSYTEM_EXCEPTION, after the event is marked Error.
                serviceCallStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, new Dictionary<string, string>(), true);
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            finally
            {
                // Closes or aborts the client on every path.
                CloseClient(service);
                service = null;
            }
            return epsilonCancelPointsResponse;
        }
        #endregion

        #region ReturnPoints
        /// <summary>
        /// Same flow as CancelPoints, but it reads the order id from returnDetails. It also sends
        /// no request checks.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchResult ReturnPoints(Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchResult returnPointsResponse = null;
            try
            {
                marsEvent = iEvent;

                returnPointsResponse = InitializeReturnPointsResponse();
                // Step - 2: Validate Request
                Obvifen.MMS.Entities.Core.ServiceStatus pServiceStatus = GetSuccessStatus();
                if (pServiceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    // A return is sent to the service as a cancel of the original order, so it
                    // reuses the cancel request type.
                    CancelQRTOLTOrderRequest epsilonCancelPointsRequest = BuildReturnPointsRequest(searchOptions, appData);
                    ProcessReturnPointsResponse(epsilonCancelPointsRequest, ref returnPointsResponse);
                }
                else
                {
                    returnPointsResponse.status = pServiceStatus;
                }
            }
            catch { throw; }
            return returnPointsResponse;
        }

        /// <summary>
        /// Creates the empty result that processing fills.
        /// </summary>
        private Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchResult InitializeReturnPointsResponse()
        {
            Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchResult returnPointsResponse = null;
            try
            {
                returnPointsResponse = new Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchResult();
            }
            catch { throw; }
            return returnPointsResponse;
        }

        /// <summary>
        /// Reads returnDetails.returnOrderInformation.originalOrderId. If either level is missing,
        /// the request keeps its default order id.
        /// </summary>
        private CancelQRTOLTOrderRequest BuildReturnPointsRequest(Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchOptions searchOptions, ApplicationData appData)
        {
            CancelQRTOLTOrderRequest cancelPointsEpsilonRequest = null;
            try
            {
                cancelPointsEpsilonRequest = new CancelQRTOLTOrderRequest();
                if (searchOptions.returnDetails != null && searchOptions.returnDetails.returnOrderInformation != null)
                {
                    Int32 intValue;
                    // Non-numeric ids become 0. For example "R-17" becomes 0 and "17" becomes 17.
                    cancelPointsEpsilonRequest.orderID1FS = Int32.TryParse(searchOptions.returnDetails.returnOrderInformation.originalOrderId, out intValue) ? intValue : 0;

                }
            }
            catch { throw; }
            return cancelPointsEpsilonRequest;
        }

        /// <summary>
        /// Identical handling to ProcessCancelPointsResponse, writing onto the return result.
        /// </summary>
        private void ProcessReturnPointsResponse(CancelQRTOLTOrderRequest pReturnPointsRequest, ref Obvifen.MMS.Entities.PointsBank.ReturnPointsSearchResult returnPointsResponse)
        {
            try
            {
                Obvifen.MMS.Entities.Core.ServiceStatus serviceStatus;
                CancelQRTOLTOrderResponse epsilonCancelPointsResponse = InvokeIxleRiaForReturnPoints(pReturnPointsRequest, out serviceStatus);
                if (serviceStatus.StatusCode == GetStatusCodeFromErrorMessage(ErrorFields.SUCCESS))
                {
                    if (epsilonCancelPointsResponse != null && epsilonCancelPointsResponse.CancelQRTOLTOrderResult != null)
                    {
                        // "S000" means success. The VaultOrderId from the response becomes the
                        // transaction reference.
                        if (epsilonCancelPointsResponse.CancelQRTOLTOrderResult.StatusCode == "S000")
                        {
                            returnPointsResponse.transactionInformation = new Obvifen.MMS.Entities.PointsBank.TransactionInformation();
                            returnPointsResponse.transactionInformation.transactionReferenceCode = epsilonCancelPointsResponse.CancelQRTOLTOrderResult.VaultOrderId.ToString();
                            returnPointsResponse.status = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
                        }
                        else
                        {
                            // Error codes other than success are mapped through the travel-service
                            // mapper.
                            returnPointsResponse.status = GetMarsStatusFromGarriTixEpsilonTravelServiceResponse(epsilonCancelPointsResponse.CancelQRTOLTOrderResult.StatusCode, epsilonCancelPointsResponse.CancelQRTOLTOrderResult.StatusMessage);
                        }
                    }
                }
                else
                {
                    returnPointsResponse.status = serviceStatus;
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Same remote operation as cancellation, differing only in its log texts.
        /// </summary>
        private CancelQRTOLTOrderResponse InvokeIxleRiaForReturnPoints(CancelQRTOLTOrderRequest pReturnPointsRequest, out Obvifen.MMS.Entities.Core.ServiceStatus serviceCallStatus)
        {
            IUSBankEpsilonTravelServiceClient service = null;
            CancelQRTOLTOrderResponse epsilonCancelPointsResponse = new CancelQRTOLTOrderResponse();
            epsilonCancelPointsResponse.CancelQRTOLTOrderResult = new OrderResponse();

            serviceCallStatus = new Obvifen.MMS.Entities.Core.ServiceStatus();


            try
            {
                // Uses the "CancelQRTOLTOrder" operation name, so return and cancel events share
                // one service code.
                InitializeProviderEvent(marsEvent, "CancelQRTOLTOrder");
                service = new IUSBankEpsilonTravelServiceClient();
                EventServiceHelper.MakeLogEntry("Sending ReturnPoints Request to IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, pReturnPointsRequest, Obvifen.MMS.Entities.Performance.Severity.Verbose);

                providerEvent.StartDateTime = DateTime.Now;
                // Sends only the parsed original order id.
                epsilonCancelPointsResponse.CancelQRTOLTOrderResult = service.CancelQRTOLTOrder(pReturnPointsRequest.orderID1FS);
                UpdateProviderEvent(Mode.Done);

                EventServiceHelper.MakeLogEntry("Received ReturnPoints Response from IxleRia", providerEvent, AppDomain.CurrentDomain.FriendlyName, epsilonCancelPointsResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
                serviceCallStatus = PopulateStatus(ErrorFields.SUCCESS, new Dictionary<string, string>(), true);
            }
            catch (TimeoutException toEx)
            {
                UpdateProviderEvent(Mode.Error);
                serviceCallStatus = PopulateStatus(ErrorFields.UNKNOWN_ERROR, null, false);
                // Fixed timeout sentence, the only detail on the UNKNOWN_ERROR status.
                serviceCallStatus.DetailedMessage.Add("SubSystem Vault Common Component Service timed out.");
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, toEx, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);

            }
            catch (Exception ex)
            {
                UpdateProviderEvent(Mode.Error);
                serviceCallStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, new Dictionary<string, string>(), true);
                EventServiceHelper.MakeLogEntry("ProcessingError", providerEvent, ex, AppDomain.CurrentDomain.FriendlyName, Obvifen.MMS.Entities.Performance.Severity.Error);
            }
            finally
            {
                // Releases the client on every path.
                CloseClient(service);
                service = null;
            }
            return epsilonCancelPointsResponse;
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Builds a ServiceStatus from a '|'-separated string: token 0 is the numeric code, token 1
        /// the detail text and token 2 the status message. When populateDetailedMessage is false,
        /// DetailedMessage starts empty, so callers can add their own text.
        /// </summary>
        private Obvifen.MMS.Entities.Core.ServiceStatus PopulateStatus(string errorMessage, Dictionary<string, string> parameters, bool populateDetailedMessage)
        {
            int statusCode = 0;
            string detailedMessage;
            Obvifen.MMS.Entities.Core.ServiceStatus pServiceStatus = null;
            try
            {
                pServiceStatus = new Obvifen.MMS.Entities.Core.ServiceStatus();
                // Always a fresh, empty collection, so callers can Add to DetailedMessage without
                // a null check.
                pServiceStatus.DetailedMessage = new Collection<String>();
                // Split on '|' always yields at least one element, so the length test that follows
                // never fails for a non-null string.
                String[] errorMessageTokens = errorMessage.Split('|');
                if (errorMessageTokens.Length > 0)
                {
                    // A non-numeric first token gives status code 0. For example "12|text|msg"
                    // gives 12.
                    pServiceStatus.StatusCode = Int32.TryParse(errorMessageTokens[0], out statusCode) ? statusCode : 0;
                    if (populateDetailedMessage)
                    {
                        detailedMessage = errorMessageTokens[1];
                        if (parameters != null)
                        {
                            foreach (KeyValuePair<string, string> entry in parameters)
                            {
                                // Each key is replaced by its value wherever it appears. For
                                // example, with RequiredFieldName mapped to catalogItemNumber,
                                // "{RequiredFieldName} is missing" becomes "{catalogItemNumber} is
                                // missing".
                                detailedMessage = detailedMessage.Replace(entry.Key, entry.Value);
                                // Braces are stripped inside the loop, so the example ends as
                                // "catalogItemNumber is missing". With a null or empty dictionary
                                // the braces stay.
                                detailedMessage = detailedMessage.Replace("{", "");
                                detailedMessage = detailedMessage.Replace("}", "");
                            }
                        }
                        pServiceStatus.DetailedMessage.Add(detailedMessage);
                    }
                    // The third token becomes StatusMessage whether or not detail text was added.
                    pServiceStatus.StatusMessage = errorMessageTokens[2];
                }
            }
            catch { throw; }
            return pServiceStatus;
        }

        /// <summary>
        /// Returns the numeric code at the front of a '|'-separated string, or 0 for null, blank or
        /// non-numeric input. For example "200|ok|Success" gives 200.
        /// </summary>
        private Int64 GetStatusCodeFromErrorMessage(string errorMessage)
        {
            Int64 statusCode = 0;
            try
            {
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    string[] errorMessageTokens = errorMessage.Split('|');
                    if (errorMessageTokens.Length > 0)
                    {
                        // TryParse sets statusCode to 0 on failure, so a bad token yields 0 rather
                        // than keeping an earlier value.
                        Int64.TryParse(errorMessageTokens[0], out statusCode);
                    }
                }
            }
            catch { throw; }
            return statusCode;
        }

        /// <summary>
        /// Maps an order-service error code onto an ErrorFields status. "E" followed by digits is
        /// looked up by its digits, and everything else, "E999" included, becomes
        /// SUBSYTEM_EXCEPTION. The public message is always attached.
        /// </summary>
        private Obvifen.MMS.Entities.Core.ServiceStatus GetMarsStatusFromGarriTixEpsilonTravelServiceResponse(string responseErrorCode, string publicMessage)
        {
            Obvifen.MMS.Entities.Core.ServiceStatus pServiceStatus = null;
            try
            {
                // A null code, one not starting with an upper-case "E", and "E999" all take the
                // SUBSYTEM_EXCEPTION branch below.
                if (responseErrorCode != null && responseErrorCode.StartsWith("E") && responseErrorCode != "E999")
                {
                    // Drops the leading "E". For example "E123" is matched as "123".
                    string digitResponseErrorCode = responseErrorCode.Substring(1);
                    // Loads the ErrorFields resources for the current UI culture, creating the set
                    // if needed and falling back to parent cultures.
                    ResourceSet rs = ErrorFields.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
                    foreach (DictionaryEntry item in rs)
                    {
                        if (item.Value != null)
                        {
                            string[] errorMessageTokens = item.Value.ToString().Split('|');
                            // Compares text, not numbers, so "0123" would not match a resource
                            // whose first token is "123".
                            if (errorMessageTokens != null && errorMessageTokens.Length > 0 && digitResponseErrorCode == errorMessageTokens[0])
                            {
                                // Built without stored detail text. The remote public message
                                // becomes both the display message and the only detail.
                                pServiceStatus = PopulateStatus(item.Value.ToString(), null, false);
                                pServiceStatus.DisplayMessage = publicMessage;
                                pServiceStatus.DetailedMessage.Add(publicMessage);
                                // The first matching resource wins. Enumeration order of the
                                // resource set decides which, if two resources share a code.
                                break;
                            }
                        }
                    }
                    // No resource carried these digits, so the code falls back to
                    // SUBSYTEM_EXCEPTION with the remote message.
                    if (pServiceStatus == null)
                    {
                        pServiceStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, null, false);
                        pServiceStatus.DisplayMessage = publicMessage;
                        pServiceStatus.DetailedMessage.Add(publicMessage);
                    }
                }
                else
                {
                    // Handles null, non-"E" and "E999" codes with the same fallback as an
                    // unmatched code.
                    pServiceStatus = PopulateStatus(ErrorFields.SUBSYTEM_EXCEPTION, null, false);
                    pServiceStatus.DisplayMessage = publicMessage;
                    pServiceStatus.DetailedMessage.Add(publicMessage);
                }
            }
            catch { throw; }
            return pServiceStatus;
        }

        /// <summary>
        /// Maps a member-profile status code onto an ErrorFields status by grouping codes. Every
        /// branch sets the remote text as DisplayMessage, and only the default branch also adds it
        /// to DetailedMessage.
        /// </summary>
        private Obvifen.MMS.Entities.Core.ServiceStatus GetMarsStatusFromEpsilonMemberProfileServiceResponse(string responseErrorCode, string publicMessage)
        {
            Obvifen.MMS.Entities.Core.ServiceStatus pServiceStatus = null;
            try
            {
                switch (responseErrorCode)
                {
                    case "AP110":
                    case "190013":  // Points Valuation Failed
                        // Detailed message comes from the PAYMENT_POINTS_ERROR detail text.
                        // "AP130" below maps to the same error without that text.
                        pServiceStatus = PopulateStatus(ErrorFields.PAYMENT_POINTS_ERROR, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "AP120":
                    case "AP161":
                    case "AP901":
                    case "4004":    // Participant is invalid
                        // Several codes collapse into PARTICIPANT_ERROR, with the stored detail
                        // text kept.
                        pServiceStatus = PopulateStatus(ErrorFields.PARTICIPANT_ERROR, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "AP130":
                        // Without detail text DetailedMessage is empty here, because this branch
                        // adds nothing to it.
                        pServiceStatus = PopulateStatus(ErrorFields.PAYMENT_POINTS_ERROR, null, false);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;
                    case "AP140":
                    case "4009":   // Required Field Missing
                    case "4016":    // UAI/SubId not found
                    case "4017":    // Crossroads not available
                    case "4019":    // Accountid(UAI) or subid is empty
                        // Five codes map to MISSING_REQUIRED_FIELD. The detail text is kept, but
                        // without parameters its placeholders and braces remain.
                        pServiceStatus = PopulateStatus(ErrorFields.MISSING_REQUIRED_FIELD, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "AP150":
                    case "AP101":
                    case "AP920":   // Points Not Redeemable
                        // ACCOUNT_NOT_REDEEMABLE is built without detail text, leaving
                        // DetailedMessage empty.
                        pServiceStatus = PopulateStatus(ErrorFields.ACCOUNT_NOT_REDEEMABLE, null, false);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "AP160":   // Max Points Exceeded
                        // MAX_RECORDS_EXCEEDED is built without detail text.
                        pServiceStatus = PopulateStatus(ErrorFields.MAX_RECORDS_EXCEEDED, null, false);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "AP999":
                        // "AP999" gives UNKNOWN_ERROR with an empty DetailedMessage. The default
                        // branch gives the same status but adds the remote text.
                        pServiceStatus = PopulateStatus(ErrorFields.UNKNOWN_ERROR, null, false);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "AP170":
                    case "AP151":
                    case "4005":    // OrderNum Does not exist
                    case "4020":
                        // Four codes map to INVALID_ORDER_NUMBER with the stored detail text.
                        pServiceStatus = PopulateStatus(ErrorFields.INVALID_ORDER_NUMBER, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;
                    case "4007":    // Unknown errors
                        // "4007" maps to the generic FAIL entry with its detail text.
                        pServiceStatus = PopulateStatus(ErrorFields.FAIL, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "AP902":   // "Invalid Data" def match
                    case "AP913":   // "Invalid TIN Format, Valid Format is ###-##-####"
                    case "AP915":   // AuthMemberSourceID is required
                    case "4008":    // "Invalid account value"
                    case "AP912":   // The AuthMember has failed Validation
                    case "AP908":   // BillAddr1,BillCity,billState,BillPcode are all required    
                    case "AP906":   // Starting Data is bad
                    case "AP909":   // Contact1 Phone Number or Contact2 Phone Number is Required
                    case "AP905":   // ShipAddress Info not Valid
                    case "AP907":   //  ItemQty Must be > 0
                    case "AP910":   // ItemPtsTot Must be greater than 0
                        // Eleven codes share DATA_VALIDATION_ERROR. The specific remote reason
                        // survives only in DisplayMessage.
                        pServiceStatus = PopulateStatus(ErrorFields.DATA_VALIDATION_ERROR, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "4010":    // OrderLineItem is required"
                        // "4010" alone maps to ORDER_LINEITEM_REQUIRED.
                        pServiceStatus = PopulateStatus(ErrorFields.ORDER_LINEITEM_REQUIRED, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;
                    case "4013":
                    case "4014":    // Price must be decimal fraction
                    case "4015":    // ItemQuantity can not be zero or less
                    case "AP919":   //RedeemedPoints value must be a number
                    case "4018":    // Points exceed max allowed value
                        // Five numeric-format codes map to INVALID_NUMBER with the stored detail
                        // text.
                        pServiceStatus = PopulateStatus(ErrorFields.INVALID_NUMBER, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "AP903": // Field longer than max # of chars
                        // "AP903" maps to the INVALID_EMAIL entry.
                        pServiceStatus = PopulateStatus(ErrorFields.INVALID_EMAIL, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;

                    case "AP911":   //AuthMemberSSN or AuthMemberBirthday is required
                    case "AP914":  //AuthMemberLastName is required
                        // "AP911" and "AP914" map to MISSING_AUTHMEMBER with its detail text.
                        pServiceStatus = PopulateStatus(ErrorFields.MISSING_AUTHMEMBER, null, true);
                        pServiceStatus.DisplayMessage = publicMessage;
                        break;
                    default:
                        // Any unlisted code, null included, becomes UNKNOWN_ERROR, and the remote
                        // text is added as the only detail. For example "AP555" lands here.
                        pServiceStatus = PopulateStatus(ErrorFields.UNKNOWN_ERROR, null, false);
                        pServiceStatus.DisplayMessage = publicMessage;
                        pServiceStatus.DetailedMessage.Add(publicMessage);
                        break;
                }
            }
            catch { throw; }
            return pServiceStatus;
        }

        /// <summary>
        /// Finishes the current provider event by stamping its end time and mode, then records it
        /// again. It needs InitializeProviderEvent to have run first in the same call.
        /// </summary>
        private void UpdateProviderEvent(Mode mode)
        {
            try
            {
                // The end time is taken when this runs, so the duration ends as the call returns,
                // before any receive logging.
                providerEvent.EndDateTime = DateTime.Now;
                providerEvent.Mode = mode;
                // The 'as' cast yields null if providerEvent is some other IEvent, and that null
                // is what gets passed to CreateEvent.
                MMSEvent evt = providerEvent as MMSEvent;
                EventServiceHelper.CreateEvent(evt);
            }
            catch { throw; }
        }

        /// <summary>
        /// Creates a child of the caller's event for one remote operation and records it at once in
        /// Start mode. UpdateProviderEvent later records the same event with its outcome.
        /// </summary>
        private void InitializeProviderEvent(IEvent parentEvent, string operationName)
        {
            try
            {
                string providerName = "IxleRia";
                // The service code is "IxleRia." plus the operation name, for example
                // "IxleRia.CreateQRTOLTOrder". The client name is read from marsEvent, so that
                // field must already be set.
                providerEvent = InitializeEvent(providerName + "." + operationName, marsEvent.ClientName, parentEvent);
                MMSEvent evt = providerEvent as MMSEvent;
                EventServiceHelper.CreateEvent(evt);
            }
            catch { throw; }
        }

        /// <summary>
        /// Builds a new event linked to its parent: new id, same transaction id, service id looked
        /// up from the code, given client name, current start time, Start mode.
        /// </summary>
        private IEvent InitializeEvent(string serviceCode, String clientName, IEvent parentEvent)
        {
            IEvent evt = null;
            try
            {
                evt = new MMSEvent();
                // The 'as' cast leaves ParentEvent null when the parent is not an MMSEvent.
                // TransactionID is still copied from it below.
                evt.ParentEvent = parentEvent as MMSEvent;
                // A new Guid per event, so repeated calls for the same operation are recorded as
                // separate events.
                evt.EventID = Guid.NewGuid();
                // Sharing the parent's TransactionID ties every provider event to the caller's
                // transaction.
                evt.TransactionID = parentEvent.TransactionID;
                // The service id comes from the code string, so operations sharing an operation
                // name, such as the three profile lookups, get the same service id.
                evt.ServiceID = EventServiceHelper.GetServiceIdFromServiceCode(serviceCode);
                evt.ClientName = clientName;
                evt.StartDateTime = DateTime.Now;
                // StartDateTime is set here, and the invoke methods reset it just before the
                // remote call.
                evt.Mode = Mode.Start;
            }
            catch { throw; }
            return evt;
        }

        /// <summary>
        /// Finds a parameter by name, ignoring case, and returns the value of the first match, or
        /// null when none matches. For example "trip_url" finds a parameter stored as "TRIP_URL".
        /// </summary>
        private string getAccountParmValue(Collection<Obvifen.MMS.Entities.PointsBank.AccountParm> parms, string parmName)
        {
            string parmValue = null;
            // ToUpper on both sides makes the comparison case-insensitive under the current
            // culture.
            var result = from ap in parms where ap.parmName.ToUpper() == parmName.ToUpper() select ap;
            if (result.Count() != 0)
            {
                // Only the first match is used when several parameters share a name.
                parmValue = result.ElementAt(0).parmValue;
            }
            return parmValue;
        }

        /// <summary>
        /// Closes a client once its call is over. A faulted client, or one whose close fails, is
        /// aborted instead, so its channel is released either way.
        /// </summary>
        private void CloseClient(ICommunicationObject client)
        {
            if (client == null)
            {
                return;
            }
            try
            {
                // Close is skipped for a faulted channel, which can only be aborted.
                if (client.State == CommunicationState.Faulted)
                {
                    client.Abort();
                }
                else
                {
                    client.Close();
                }
            }
            catch (CommunicationException)
            {
                client.Abort();
            }
            catch (TimeoutException)
            {
                client.Abort();
            }
        }

        /// <summary>
        /// Returns a SUCCESS status with its stored detail text. Cancel and return use it in place
        /// of validation.
        /// </summary>
        private Obvifen.MMS.Entities.Core.ServiceStatus GetSuccessStatus()
        {
            Obvifen.MMS.Entities.Core.ServiceStatus pserviceStatus = null;
            try
            {
                pserviceStatus = PopulateStatus(ErrorFields.SUCCESS, null, true);

            }

            catch { throw; }
            return pserviceStatus;
        }
        #endregion Utilities
        #endregion

        #region IImpl Members and IDisposable Members

        /// <summary>
        /// Used to implement the destructor in the dispose pattern.
        /// </summary>
        ~IxleRiaPointBankService()
        {
            // Runs from the finalizer with false, so only unmanaged cleanup would apply. The shown
            // override does nothing but set the flag.
            Dispose(false);
        }

        /// <summary>
        /// Used to implement the dispose method in the dispose pattern.
        /// </summary>
        public void Dispose()
        {
            // Passes true for a caller-initiated dispose, then suppresses finalization so the
            // finalizer doesn't run again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the disposed flag once. Neither branch releases anything, because the class keeps
        /// no client or handle between calls.
        /// </summary>
        protected virtual void Dispose(bool disposeManagedResources)
        {
            // only dispose once!
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        #endregion

        #region Unsupported Operations

        /// <summary>
        /// Makes no remote call. It returns NOT_IMPLEMENTED and logs the whole response at Verbose
        /// against the caller's event.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.ReversePointsSearchResult ReversePoints(Obvifen.MMS.Entities.PointsBank.ReversePointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.ReversePointsSearchResult reversePointsResponse = null;
            try
            {
                // Stored so the log entry below and any wrapper error log are recorded under this
                // caller's event.
                marsEvent = iEvent;
                reversePointsResponse = new Obvifen.MMS.Entities.PointsBank.ReversePointsSearchResult();
                // With populateDetailedMessage true, the NOT_IMPLEMENTED detail text goes into
                // DetailedMessage as stored, without parameter replacement.
                reversePointsResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                EventServiceHelper.MakeLogEntry("ReversePointsResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, reversePointsResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
            }
            catch { throw; }
            return reversePointsResponse;
        }

        /// <summary>
        /// Makes no remote call. It returns NOT_IMPLEMENTED and logs the response at Verbose.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.IssuePointsSearchResult IssuePoints(Obvifen.MMS.Entities.PointsBank.IssuePointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.IssuePointsSearchResult issuePointsResponse = null;
            try
            {
                // Stored so logging goes to this caller's event.
                marsEvent = iEvent;
                issuePointsResponse = new Obvifen.MMS.Entities.PointsBank.IssuePointsSearchResult();
                issuePointsResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                EventServiceHelper.MakeLogEntry("IssuePointsResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, issuePointsResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
            }
            catch { throw; }
            return issuePointsResponse;
        }

        /// <summary>
        /// Makes no remote call. It returns a NOT_IMPLEMENTED status with no transactions.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.TransactionSearchResult TransactionHistory(Obvifen.MMS.Entities.PointsBank.TransactionSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.TransactionSearchResult transactionHistoryResponse = null;
            try
            {
                // Stored so the Verbose log below is recorded under this caller's event.
                marsEvent = iEvent;
                transactionHistoryResponse = new Obvifen.MMS.Entities.PointsBank.TransactionSearchResult();
                transactionHistoryResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                EventServiceHelper.MakeLogEntry("TransactionHistoryResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, transactionHistoryResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
            }
            catch { throw; }
            return transactionHistoryResponse;
        }

        /// <summary>
        /// Makes no remote call. It returns NOT_IMPLEMENTED and holds no points.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.HoldPointsSearchResult HoldPoints(Obvifen.MMS.Entities.PointsBank.HoldPointsSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.HoldPointsSearchResult holdPointsResponse = null;
            try
            {
                // Stored for the Verbose log entry below.
                marsEvent = iEvent;
                holdPointsResponse = new Obvifen.MMS.Entities.PointsBank.HoldPointsSearchResult();
                holdPointsResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                EventServiceHelper.MakeLogEntry("HoldPointsResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, holdPointsResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
            }
            catch { throw; }
            return holdPointsResponse;
        }

        /// <summary>
        /// Checks neither remote service. It returns NOT_IMPLEMENTED rather than a reachability
        /// result.
        /// </summary>
        public Obvifen.MMS.Entities.PointsBank.ServiceStausSearchResult ServiceStatusCheck(Obvifen.MMS.Entities.PointsBank.ServiceStatusCheckSearchOptions searchOptions, ApplicationData appData, IEvent iEvent)
        {
            Obvifen.MMS.Entities.PointsBank.ServiceStausSearchResult serviceStatusResponse = null;
            try
            {
                // Stored so the log entry and any wrapper error log are tied to this caller's
                // event.
                marsEvent = iEvent;
                serviceStatusResponse = new Obvifen.MMS.Entities.PointsBank.ServiceStausSearchResult();
                serviceStatusResponse.status = PopulateStatus(ErrorFields.NOT_IMPLEMENTED, null, true);
                EventServiceHelper.MakeLogEntry("ServiceStatusCheckResponse", marsEvent, AppDomain.CurrentDomain.FriendlyName, serviceStatusResponse, Obvifen.MMS.Entities.Performance.Severity.Verbose);
            }
            catch { throw; }
            return serviceStatusResponse;
        }

        #endregion
    }

    #endregion IxleRiaPointBankService
}
