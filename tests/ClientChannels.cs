using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Xunit;

namespace IxleRia.Tests
{
    /// <summary>
    /// Set on both client endpoints in App.config: records the channel of every call the adapter
    /// makes, so a test can see that each was closed or aborted once its call was over.
    /// </summary>
    public class ClientChannels : BehaviorExtensionElement, IEndpointBehavior, IClientMessageInspector
    {
        private static readonly List<IClientChannel> used = new List<IClientChannel>();

        public override Type BehaviorType
        {
            get { return typeof(ClientChannels); }
        }

        protected override object CreateBehavior()
        {
            return this;
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            lock (used)
            {
                used.Add(channel);
            }
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        /// <summary>Leaves out the channels of earlier tests.</summary>
        internal static void Forget()
        {
            lock (used)
            {
                used.Clear();
            }
        }

        /// <summary>Every channel the test's calls went through is closed, none left open.</summary>
        internal static void AssertReleased()
        {
            lock (used)
            {
                Assert.NotEmpty(used);
                Assert.All(used, channel => Assert.Equal(CommunicationState.Closed, channel.State));
            }
        }
    }
}
