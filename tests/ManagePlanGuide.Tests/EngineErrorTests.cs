/*
 * Checks how engine error text is turned into an error object. GetError and IsErrorMessage are
 * expected to read the type attribute, and either the Class, Module, Method and Message children
 * or the element's plain text. HasError is checked over a list of replies.
 */
using Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide;
using Xunit;

namespace ManagePlanGuide.Tests
{
    public class EngineErrorTests
    {
        [Fact]
        public void GetError_ReadsTypeAndChildren()
        {
            ManagePlanGuideEngineError lError = ManagePlanGuideEngineError.GetError(
                "<Reply><Error type=\"Fatal\"><Class>C</Class><Module>Mo</Module><Method>Me</Method><Message>boom</Message></Error></Reply>");
            // Source is expected as "C.Mo.Me", the Class, Module and Method texts joined by dots.
            Assert.Equal(("Fatal", "boom", "C.Mo.Me"), (lError.Type, lError.Message, lError.Source));

            lError = ManagePlanGuideUtil.IsErrorMessage("<Error type=\"Warn\">plain</Error>");
            Assert.Equal(("Warn", "plain"), (lError.Type, lError.Message));
        }

        [Fact]
        public void GetError_IgnoresChildrenBeforeError_AndErrorMessageIsNoError()
        {
            // A Message that comes before the Error element is not used, so the text "late" is
            // expected.
            Assert.Equal("late", ManagePlanGuideEngineError.GetError("<Reply><Message>early</Message><Error>late</Error></Reply>").Message);
            // An ErrorMessage element is not an Error element, so no error object is expected.
            Assert.Null(ManagePlanGuideEngineError.GetError("<Groups><Group><ErrorMessage>x</ErrorMessage></Group></Groups>"));
        }

        [Fact]
        public void HasError_ReportsLastErrorMessage()
        {
            // The first and third replies hold errors, and the message from the later one is
            // expected.
            string[] lReplies = { "<Error>first</Error>", "<Groups/>", "<R><Error><Message>second</Message></Error></R>" };
            Assert.True(ManagePlanGuideUtil.HasError(ManagePlanGuideCommand.PGListPlanGuides, lReplies, out string lMessage));
            Assert.Equal("second", lMessage);

            Assert.False(ManagePlanGuideUtil.HasError(ManagePlanGuideCommand.PGListPlanGuides, new[] { "<Groups/>" }, out lMessage));
            // With no error, the message is "" rather than null.
            Assert.Equal("", lMessage);
        }
    }
}
