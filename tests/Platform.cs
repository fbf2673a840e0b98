using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Resources;
using System.ServiceModel;
using IxleRia;
using MarsFramework.Entities;
using MarsFramework.Interfaces;
using Obvifen.MMS.Entities.Core;
using Obvifen.MMS.Entities.Performance;
using Obvifen.MMS.Entities.PointsBank;
using Provider;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxleRia.Tests
{
    /// <summary>
    /// Plays the platform's part for the tests: the provider stand-in hosted once in this process
    /// at the addresses of App.config, and each call made through IPointsBankImpl.
    /// </summary>
    internal static class Platform
    {
        internal static readonly ProviderStore Store = new ProviderStore(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.xml"));
        /// <summary>
        /// Set after Store because static fields are initialised in textual order; above it, the
        /// services would be handed a null store.
        /// </summary>
        private static ServiceHost[] hosts = Program.Open(Store);
        /// <summary>
        /// NewOrderId pre-increments, so the first id handed out is 7001 and each later one is one
        /// higher.
        /// </summary>
        private static int lastOrderId = 7000;

        internal static T Call<T>(Func<IPointsBankImpl, ImplementationDataObject, T> operation, object payload)
        {
            ImplementationDataObject data = new ImplementationDataObject();
            data.MethodData = payload;
            data.appData = new ApplicationData();
            // A new event with fresh event and transaction ids on every call, so no two calls
            // share them; it always starts in Mode.Start.
            data.iEvent = new MMSEvent { EventID = Guid.NewGuid(), TransactionID = Guid.NewGuid(), ClientName = "Tests", Mode = Mode.Start };
            // The adapter is made for this call alone and disposed once the operation has returned
            // its result.
            using (IxleRiaPointBankService service = new IxleRiaPointBankService())
            {
                return operation(service, data);
            }
        }

        /// <summary>Runs the call while the provider is down, then brings it back.</summary>
        internal static T WithProviderDown<T>(Func<T> call)
        {
            foreach (ServiceHost host in hosts)
            {
                host.Close();
            }
            try
            {
                return call();
            }
            finally
            {
                // Runs whether or not the call threw, and replaces the closed hosts rather than
                // reopening them, since a closed ServiceHost can't be opened again.
                hosts = Program.Open(Store);
            }
        }

        /// <summary>The numeric code of an ErrorFields entry, as the adapter reports it.</summary>
        internal static int Code(string errorField)
        {
            // Takes the text before the first '|', so an entry "12|text" gives 12; a missing name
            // makes GetString return null and Split throw.
            return int.Parse(new ResourceManager("IxleRia.ErrorFields", typeof(IxleRiaPointBankService).Assembly).GetString(errorField).Split('|')[0]);
        }

        internal static ParticipantIdentity Account(string accountIdentifier)
        {
            return new ParticipantIdentity { accountIdentifier = accountIdentifier };
        }

        internal static string Balance(string accountIdentifier)
        {
            PointBalanceSearchResult result = Call((bank, data) => bank.PointBalance(data), Account(accountIdentifier));
            // Fails the test unless the adapter reports the SUCCESS code, before the balance is
            // read.
            AssertStatus("SUCCESS", result.status);
            return result.participant.pointBalance.pointBalance;
        }

        internal static int NewOrderId()
        {
            return ++lastOrderId;
        }

        /// <summary>A one-item redemption as the platform sends it: 150.00 paid in points, a 5.00 fee a unit, two units.</summary>
        internal static RedeemPointsSearchOptions Redemption(string accountIdentifier, int orderId, string points, string catalogItemNumber)
        {
            return new RedeemPointsSearchOptions
            {
                participantIdentity = Account(accountIdentifier),
                redemptionDetails = new RedemptionDetails
                {
                    orderInformation = new OrderInformation { currentOrderId = orderId.ToString() },
                    redemptionInformation = new RedemptionInformation
                    {
                        pointAmount = points,
                        redeemParms = new Collection<AccountParm>
                        {
                            new AccountParm { parmName = "PointPaymentDollarAmount", parmValue = "150.00" },
                            new AccountParm { parmName = "trip_id", parmValue = "T-42" },
                        },
                    },
                    items = new Collection<RedemptionItem>
                    {
                        new RedemptionItem
                        {
                            itemInformation = new ItemInformation { quantity = "2" },
                            pricingInformation = new Obvifen.MMS.Entities.Billing.PricingInformation
                            {
                                billableComponents = new Collection<Obvifen.MMS.Entities.Billing.BillableComponent>
                                {
                                    new Obvifen.MMS.Entities.Billing.BillableComponent { componentName = "C_CLINTFEE", componentValue = "5.00" },
                                },
                            },
                            catalogInformation = new CatalogInformation { catalogItemNumber = catalogItemNumber },
                        },
                    },
                },
            };
        }

        internal static void AssertStatus(string errorField, ServiceStatus status)
        {
            Assert.Equal(Code(errorField), status.StatusCode);
        }
    }
}
