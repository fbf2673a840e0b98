/*
 * Drives each points-bank operation end to end through the static Platform helpers: Call hands a
 * request built by Account or Redemption to the bank and returns its typed result, and the test
 * then checks the status and the fields mapped from the provider. Balance is read before and after
 * redemptions, cancels and returns, so the points taken or given back are checked against the
 * account itself. Most tests end with ClientChannels.AssertReleased, and the constructor's reset
 * gives that check a clean start. Operations the bank does not support must still answer with a
 * status instead of throwing.
 */
using System.Linq;
using Obvifen.MMS.Entities.Participant;
using Obvifen.MMS.Entities.PointsBank;
using Xunit;
using static IxleRia.Tests.Platform;

namespace IxleRia.Tests
{
    /// <summary>Each operation, called through IPointsBankImpl against the provider stand-in.</summary>
    public class OperationTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one and
        /// nothing recorded by an earlier test carries over.
        /// </summary>
        public OperationTests()
        {
            ClientChannels.Forget();
        }

        [Fact]
        public void AccountInfo_answers_the_member_profile_with_its_balance()
        {
            AccountInfoSearchResult result = Call((bank, data) => bank.AccountInfo(data), Account("1002"));

            AssertStatus("SUCCESS", result.status);
            Assert.Equal("1002", result.participant.participantIdentity.accountIdentifier);
            // The product segment arrives as a named entry in accountParms, so Single fails the
            // test if that parameter is missing or repeated.
            Assert.Equal("GOLD", result.participant.participantIdentity.accountParms.Single(p => p.parmName == "ProductSegment").parmValue);
            Assert.Equal("1200", result.participant.pointBalance.pointBalance);
            ParticipantDemographics person = result.participant.contactInformation.contactInformation;
            Assert.Equal("Hopper", person.contactName.lastName);
            Assert.Equal("grace@example.com", person.emailAddress);
            Assert.Equal(PhoneType.Home, person.contactNumbers.Single().phoneType);
            Assert.Equal("Omaha", person.addresses.Single().city);
            ClientChannels.AssertReleased();
        }

        [Fact]
        public void Demographics_answers_the_member_profile_without_balance()
        {
            DemographicsSearchResult result = Call((bank, data) => bank.Demographics(data), Account("1001"));

            AssertStatus("SUCCESS", result.status);
            ParticipantDemographics person = result.participant.contactInformation.contactInformation;
            Assert.Equal("Ada", person.contactName.firstName);
            Assert.Equal(2, person.contactNumbers.Count);
            Assert.Equal("612-555-0102", person.contactNumbers.Single(n => n.phoneType == PhoneType.Home).phoneNumber);
            Assert.Equal("12 Analytical Way", person.addresses.Single().addressLine1);
            // Unlike AccountInfo, this answer must leave pointBalance null even though the profile
            // itself is filled in.
            Assert.Null(result.participant.pointBalance);
            ClientChannels.AssertReleased();
        }

        [Fact]
        public void PointBalance_answers_the_balance()
        {
            // Balance returns a string, and account 1003 must hold exactly "0".
            Assert.Equal("0", Balance("1003"));
            ClientChannels.AssertReleased();
        }

        [Fact]
        public void RedeemPoints_creates_an_order_and_takes_its_points()
        {
            // Parsed to int because the later balance is computed. For example, with 5000 before,
            // a 3000-point redemption must leave "2000".
            int before = int.Parse(Balance("1001"));

            // NewOrderId gives a fresh order id, so this redemption cannot clash with an order
            // made by another test. The provider would refuse a reused id as already existing.
            RedeemPointsSearchResult result = Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", NewOrderId(), "3000", "QRT"));

            AssertStatus("SUCCESS", result.status);
            Assert.False(string.IsNullOrEmpty(result.transactionInformation.transactionReferenceCode));
            Assert.Equal((before - 3000).ToString(), Balance("1001"));
            ClientChannels.AssertReleased();
        }

        [Fact]
        public void CancelPoints_cancels_the_order_and_gives_its_points_back()
        {
            // Kept as a string because a cancel must restore the balance exactly, so no arithmetic
            // is needed.
            string before = Balance("1001");
            int orderId = NewOrderId();
            RedeemPointsSearchResult redeemed = Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", orderId, "2500", "Hotel"));

            CancelPointsSearchResult result = Call((bank, data) => bank.CancelPoints(data),
                new CancelPointsSearchOptions { cancelDetails = new CancelDetails { cancelOrderInformation = new OrderInformation { originalOrderId = orderId.ToString() } } });

            AssertStatus("SUCCESS", result.status);
            // The cancel answers with the same transaction reference that the redemption returned,
            // which ties the two together.
            Assert.Equal(redeemed.transactionInformation.transactionReferenceCode, result.transactionInformation.transactionReferenceCode);
            Assert.Equal(before, Balance("1001"));
            ClientChannels.AssertReleased();
        }

        [Fact]
        public void ReturnPoints_cancels_the_order_and_gives_its_points_back()
        {
            string before = Balance("1001");
            int orderId = NewOrderId();
            // The redemption's result is not checked here; only the balance round trip after the
            // return matters.
            Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", orderId, "1500", "Air"));

            ReturnPointsSearchResult result = Call((bank, data) => bank.ReturnPoints(data),
                new ReturnPointsSearchOptions { returnDetails = new ReturnDetails { returnOrderInformation = new OrderInformation { originalOrderId = orderId.ToString() } } });

            AssertStatus("SUCCESS", result.status);
            Assert.Equal(before, Balance("1001"));
            ClientChannels.AssertReleased();
        }

        [Fact]
        public void Unsupported_operations_answer_not_implemented()
        {
            // Each unsupported call is made with empty options, so the NOT_IMPLEMENTED answer
            // cannot depend on the request's content.
            AssertStatus("NOT_IMPLEMENTED", Call((bank, data) => bank.ReversePoints(data), new ReversePointsSearchOptions()).status);
            AssertStatus("NOT_IMPLEMENTED", Call((bank, data) => bank.IssuePoints(data), new IssuePointsSearchOptions()).status);
            AssertStatus("NOT_IMPLEMENTED", Call((bank, data) => bank.TransactionHistory(data), new TransactionSearchOptions()).status);
            AssertStatus("NOT_IMPLEMENTED", Call((bank, data) => bank.HoldPoints(data), new HoldPointsSearchOptions()).status);
            AssertStatus("NOT_IMPLEMENTED", Call((bank, data) => bank.ServiceStatusCheck(data), new ServiceStatusCheckSearchOptions()).status);
        }
    }
}
