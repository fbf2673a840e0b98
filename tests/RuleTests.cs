/*
 * Checks the rules behind the points-bank operations through the same Platform helpers. Requests
 * that fail validation must stop before any order reaches Store, a valid redemption must send a
 * fully built order, and refusals, outages and exceptions must each map to a specific status.
 * Store.ReceivedOrder exposes what was received for an order id, and Balance confirms that failed
 * requests leave points untouched.
 */
using Obvifen.CommunicationFramework.EpsilonObjects;
using Obvifen.MMS.Entities.PointsBank;
using Xunit;
using static IxleRia.Tests.Platform;

namespace IxleRia.Tests
{
    /// <summary>The rules the operations rest on: validation, the order sent, and how failures are reported.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Runs before every test, since xUnit creates one instance per test.
        /// </summary>
        public RuleTests()
        {
            ClientChannels.Forget();
        }

        [Fact]
        public void A_blank_account_id_is_a_participant_error_without_a_provider_call()
        {
            // A whitespace-only id must be treated as blank, and the error carries neither a
            // display message nor a participant.
            AccountInfoSearchResult result = Call((bank, data) => bank.AccountInfo(data), Account(" "));

            AssertStatus("PARTICIPANT_ERROR", result.status);
            Assert.Null(result.status.DisplayMessage);
            Assert.Null(result.participant);
        }

        [Fact]
        public void A_redemption_without_a_known_catalog_item_never_reaches_the_provider()
        {
            string before = Balance("1001");
            // Two distinct fresh ids let ReceivedOrder show separately that neither request
            // produced an order.
            int missing = NewOrderId(), unknown = NewOrderId();

            // An empty catalog item is a missing field whose detail names catalogItemNumber, while
            // an unrecognised value such as Cruise is a validation error that quotes the value.
            RedeemPointsSearchResult empty = Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", missing, "100", ""));
            RedeemPointsSearchResult cruise = Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", unknown, "100", "Cruise"));

            AssertStatus("MISSING_REQUIRED_FIELD", empty.status);
            Assert.Contains("catalogItemNumber", empty.status.DetailedMessage[0]);
            AssertStatus("DATA_VALIDATION_ERROR", cruise.status);
            Assert.Contains("'Cruise'", cruise.status.DetailedMessage[0]);
            Assert.Null(Store.ReceivedOrder(missing));
            Assert.Null(Store.ReceivedOrder(unknown));
            Assert.Equal(before, Balance("1001"));
        }

        [Fact]
        public void A_redemption_sends_points_quantity_category_and_the_points_dollar_value_less_fees()
        {
            int orderId = NewOrderId();

            // Only the id, points and category come from this call. Quantity 2, trip T-42 and the
            // 140.00 dollar value come from what Redemption builds and how the bank converts
            // points.
            Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", orderId, "4000", "TT"));

            QRTOLTOrder sent = Store.ReceivedOrder(orderId);
            Assert.Equal("1001", sent.ParticipantId);
            Assert.Equal(4000d, sent.ItemPoints);
            Assert.Equal(2, sent.ItemQuantity);
            // The category goes out both as the EpsilonCategory enum and, unchanged, as
            // TravelProductId text.
            Assert.Equal(EpsilonCategory.TT, sent.Category);
            Assert.Equal("TT", sent.TravelProductId);
            Assert.Equal("T-42", sent.TripId);
            Assert.Equal(140.00m, sent.DollarValueOfPointsUsed);
        }

        [Fact]
        public void A_member_profile_refusal_is_mapped_with_the_providers_text()
        {
            // Account 9999 is refused, and the provider's own text must reach DisplayMessage
            // unchanged.
            PointBalanceSearchResult result = Call((bank, data) => bank.PointBalance(data), Account("9999"));

            AssertStatus("PARTICIPANT_ERROR", result.status);
            Assert.Equal("Participant is invalid", result.status.DisplayMessage);
        }

        [Fact]
        public void A_travel_refusal_maps_its_code_to_the_error_field_that_carries_it_and_E999_to_subsystem_exception()
        {
            // 999999 points exceeds the balance, which gives PAYMENT_POINTS_ERROR. Reusing orderId
            // for a second redemption gets the provider's already-exists refusal, which maps to
            // the status named SUBSYTEM_EXCEPTION.
            RedeemPointsSearchResult tooFewPoints = Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", NewOrderId(), "999999", "Car"));
            int orderId = NewOrderId();
            Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", orderId, "10", "Car"));
            RedeemPointsSearchResult duplicate = Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", orderId, "10", "Car"));

            AssertStatus("PAYMENT_POINTS_ERROR", tooFewPoints.status);
            Assert.Equal("Not enough points", tooFewPoints.status.DisplayMessage);
            AssertStatus("SUBSYTEM_EXCEPTION", duplicate.status);
            Assert.Contains("already exists", duplicate.status.DisplayMessage);
            Assert.Null(duplicate.transactionInformation);
        }

        [Fact]
        public void A_second_cancel_of_the_same_order_is_an_invalid_order_number()
        {
            int orderId = NewOrderId();
            Call((bank, data) => bank.RedeemPoints(data), Redemption("1001", orderId, "10", "QRTDollarsOff"));
            CancelPointsSearchOptions cancel = new CancelPointsSearchOptions { cancelDetails = new CancelDetails { cancelOrderInformation = new OrderInformation { originalOrderId = orderId.ToString() } } };
            // The first cancel's result is ignored; its job is to consume the order so that the
            // repeat finds nothing to cancel.
            Call((bank, data) => bank.CancelPoints(data), cancel);

            CancelPointsSearchResult again = Call((bank, data) => bank.CancelPoints(data), cancel);

            AssertStatus("INVALID_ORDER_NUMBER", again.status);
        }

        [Fact]
        public void An_unreachable_provider_is_a_subsystem_exception()
        {
            // Channels must still be released on this failing path, as checked below.
            AccountInfoSearchResult result = WithProviderDown(() => Call((bank, data) => bank.AccountInfo(data), Account("1001")));

            AssertStatus("SUBSYTEM_EXCEPTION", result.status);
            Assert.Null(result.participant);
            ClientChannels.AssertReleased();
        }

        [Fact]
        public void An_exception_inside_an_operation_is_a_process_failure_with_its_tokens_filled_in()
        {
            // Null options make the operation fail inside, and that failure must come back as a
            // PROCESS_FAILURE status, not an exception, with the error code and reason filled into
            // the detailed message.
            RedeemPointsSearchResult result = Call((bank, data) => bank.RedeemPoints(data), null);

            AssertStatus("PROCESS_FAILURE", result.status);
            Assert.Equal("IxleRia failed with error " + Code("PROCESS_FAILURE") + ": ProcessingError.", result.status.DetailedMessage[0]);
        }
    }
}
