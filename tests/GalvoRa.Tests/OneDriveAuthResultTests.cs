/*
 * Checks how JPOneDriveAuthResult reads the query of the desktop redirect. A code parameter gives
 * AuthorizeCode with a null ErrorCode. The error and error_description parameters give ErrorCode
 * and a percent-unescaped description, with a null code.
 */
using GalvoRa.assets.core;
using System;
using Xunit;

namespace GalvoRa.Tests
{
    public class OneDriveAuthResultTests
    {
        [Fact]
        public void SuccessRedirectGivesTheCode()
        {
            // The extra lc parameter must not disturb reading the code.
            JPOneDriveAuthResult result = new JPOneDriveAuthResult(new Uri("http://127.0.0.1/oauth20_desktop.srf?code=M40d4b9bd&lc=1033"));

            Assert.Equal("M40d4b9bd", result.AuthorizeCode);
            Assert.Null(result.ErrorCode);
        }

        [Fact]
        public void FailedRedirectGivesErrorAndUnescapedDescription()
        {
            JPOneDriveAuthResult result = new JPOneDriveAuthResult(new Uri("http://127.0.0.1/oauth20_desktop.srf?error=access_denied&error_description=The%20user%20said%20no"));

            Assert.Null(result.AuthorizeCode);
            Assert.Equal("access_denied", result.ErrorCode);
            Assert.Equal("The user said no", result.ErrorDescription);
        }
    }
}
