/*
 * Checks that the color-mode collection and a single color mode, both obtained through Remote,
 * forward each call to Moq mocks and bring the results back. The first test exercises the
 * name-based collection operations. The second test fetches mode "Photo" through the collection,
 * reads every getter and calls every setter on it. Getters left unset on the mock return Moq's
 * default, so the client side must hand back false rather than some other value. Every setter is
 * checked with Verify for its exact argument values.
 */
using System.Collections.Generic;
using Ixvera.IFace.Colori;
using Ixvera.IFace.Printqualitysettings;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class ColorModeTests : Transport
    {
        [Fact]
        public void ColorModesTravelWhole()
        {
            var modes = new Mock<IColorModes>();
            var mode = new Mock<IColorMode>();
            mode.Setup(m => m.GetDescription()).Returns("Photo mode");
            modes.Setup(m => m.GetNames()).Returns(new List<string> { "Photo", "Text" });
            // Find must receive the pattern string unchanged, because only "T*" is set up.
            modes.Setup(m => m.Find("T*")).Returns(new List<string> { "Text" });
            modes.Setup(m => m.Contains("Photo")).Returns(true);
            // Get returns an IColorMode, so the remote result is itself an object whose
            // GetDescription call makes a second trip, this time to mode.
            modes.Setup(m => m.Get("Photo")).Returns(mode.Object);
            modes.Setup(m => m.Add("New", "sRGB", "FOGRA39")).Returns(true);
            modes.Setup(m => m.Remove("Text")).Returns(true);
            modes.Setup(m => m.Rename("Photo", "Image")).Returns(true);

            IColorModes remote = Remote(c => c.GetColorModes(), modes.Object);

            Assert.Equal(new[] { "Photo", "Text" }, remote.GetNames());
            Assert.Equal(new[] { "Text" }, remote.Find("T*"));
            Assert.True(remote.Contains("Photo"));
            // Contains is set up only for "Photo". "Text" falls through to the loose mock's
            // default of false, which must come back as false.
            Assert.False(remote.Contains("Text"));
            Assert.Equal("Photo mode", remote.Get("Photo").GetDescription());
            Assert.True(remote.Add("New", "sRGB", "FOGRA39"));
            // The same name with the two profile arguments swapped does not match the setup, so
            // false here shows that the two strings keep their positions.
            Assert.False(remote.Add("New", "FOGRA39", "sRGB"));
            Assert.True(remote.Remove("Text"));
            // Rename is set up for exactly this old and new name pair, in this order.
            Assert.True(remote.Rename("Photo", "Image"));
        }

        [Fact]
        public void ColorModeGettersAndSettersTravelWhole()
        {
            var mode = new Mock<IColorMode>();
            var modes = new Mock<IColorModes>();
            // Get returns the mode mock only for "Photo". The object under test is reached through
            // that call rather than being served directly.
            modes.Setup(m => m.Get("Photo")).Returns(mode.Object);
            mode.Setup(m => m.GetDescription()).Returns("Photo mode");
            // The enum values are raw casts, so they check that the numbers travel unchanged,
            // whatever members the enums name.
            mode.Setup(m => m.GetForceBlackOverprint()).Returns((ForceBlackOverprint)2);
            mode.Setup(m => m.GetBlackpointCompensationType()).Returns((BlackpointCompensation)3);
            mode.Setup(m => m.GetBlackAndWhite()).Returns(true);
            mode.Setup(m => m.GetCMYKSaturationIntentICCComplient()).Returns(true);
            mode.Setup(m => m.GetDeviceRGBProfile()).Returns("sRGB");
            mode.Setup(m => m.GetDeviceRGBIntent()).Returns(RenderingIntent.Saturation);
            mode.Setup(m => m.GetDeviceCMYKProfile()).Returns("FOGRA39");
            mode.Setup(m => m.GetDeviceCMYKIntent()).Returns(RenderingIntent.AbsoluteColorimetric);
            mode.Setup(m => m.GetPDFOverprint()).Returns(true);
            mode.Setup(m => m.GetHalftoneForImages()).Returns("Images");
            mode.Setup(m => m.GetHalftoneForText()).Returns("Text");
            mode.Setup(m => m.GetHalftoneForGraphics()).Returns("Graphics");
            mode.Setup(m => m.GetHalftoneForGraphicsAndImages()).Returns("Both");
            mode.Setup(m => m.GetOverruleRGB()).Returns((OverruleEmbeddedProfileIntent)4);
            mode.Setup(m => m.GetOverruleCMYK()).Returns((OverruleEmbeddedProfileIntent)5);
            mode.Setup(m => m.GetColorMappingGroup()).Returns("Brand colors");

            // Chains Get("Photo") on the collection, so remote is the nested mode object handed
            // back by that call.
            IColorMode remote = Remote(c => c.GetColorModes(), modes.Object).Get("Photo");

            Assert.Equal("Photo mode", remote.GetDescription());
            Assert.Equal((ForceBlackOverprint)2, remote.GetForceBlackOverprint());
            Assert.Equal((BlackpointCompensation)3, remote.GetBlackpointCompensationType());
            Assert.True(remote.GetBlackAndWhite());
            // GetBlackPreservation, GetSpotcolorMatching and GetPdfOutputIntent have no setup, so
            // these asserts expect the mock default of false.
            Assert.False(remote.GetBlackPreservation());
            Assert.True(remote.GetCMYKSaturationIntentICCComplient());
            Assert.Equal("sRGB", remote.GetDeviceRGBProfile());
            Assert.Equal(RenderingIntent.Saturation, remote.GetDeviceRGBIntent());
            Assert.Equal("FOGRA39", remote.GetDeviceCMYKProfile());
            Assert.Equal(RenderingIntent.AbsoluteColorimetric, remote.GetDeviceCMYKIntent());
            Assert.False(remote.GetSpotcolorMatching());
            Assert.True(remote.GetPDFOverprint());
            Assert.Equal("Images", remote.GetHalftoneForImages());
            Assert.Equal("Text", remote.GetHalftoneForText());
            Assert.Equal("Graphics", remote.GetHalftoneForGraphics());
            Assert.Equal("Both", remote.GetHalftoneForGraphicsAndImages());
            Assert.Equal((OverruleEmbeddedProfileIntent)4, remote.GetOverruleRGB());
            Assert.Equal((OverruleEmbeddedProfileIntent)5, remote.GetOverruleCMYK());
            Assert.False(remote.GetPdfOutputIntent());
            Assert.Equal("Brand colors", remote.GetColorMappingGroup());

            // Each setter uses a value different from its getter's setup, so the Verify calls
            // below can only pass if the new argument reached mode.
            remote.SetDescription("Image mode");
            remote.SetForceBlackOverprint((ForceBlackOverprint)6);
            remote.SetBlackpointCompensationType((BlackpointCompensation)7);
            remote.SetBlackAndWhite(true);
            // Setters whose getters were left unset are forwarded too. Verify checks only the
            // call, not a later read.
            remote.SetBlackPreservation(true);
            remote.SetCMYKSaturationIntentICCComplient(true);
            remote.SetDeviceRGBProfile("AdobeRGB");
            remote.SetDeviceRGBIntent(RenderingIntent.Perceptual);
            remote.SetDeviceCMYKProfile("GRACoL");
            remote.SetDeviceCMYKIntent(RenderingIntent.RelativeColorimetric);
            remote.SetSpotcolorMatching(true);
            remote.SetPDFOverprint(true);
            remote.SetHalftoneForImages("I");
            remote.SetHalftoneForText("T");
            remote.SetHalftoneForGraphics("G");
            remote.SetHalftoneForGraphicsAndImages("GI");
            remote.SetOverruleRGB((OverruleEmbeddedProfileIntent)8);
            remote.SetOverruleCMYK((OverruleEmbeddedProfileIntent)9);
            remote.SetPdfOutputIntent(true);
            remote.SetColorMappingGroup("House colors");

            // Verify without Times passes when the call happened at least once with exactly these
            // arguments.
            mode.Verify(m => m.SetDescription("Image mode"));
            mode.Verify(m => m.SetForceBlackOverprint((ForceBlackOverprint)6));
            mode.Verify(m => m.SetBlackpointCompensationType((BlackpointCompensation)7));
            mode.Verify(m => m.SetBlackAndWhite(true));
            mode.Verify(m => m.SetBlackPreservation(true));
            mode.Verify(m => m.SetCMYKSaturationIntentICCComplient(true));
            mode.Verify(m => m.SetDeviceRGBProfile("AdobeRGB"));
            mode.Verify(m => m.SetDeviceRGBIntent(RenderingIntent.Perceptual));
            mode.Verify(m => m.SetDeviceCMYKProfile("GRACoL"));
            mode.Verify(m => m.SetDeviceCMYKIntent(RenderingIntent.RelativeColorimetric));
            mode.Verify(m => m.SetSpotcolorMatching(true));
            mode.Verify(m => m.SetPDFOverprint(true));
            mode.Verify(m => m.SetHalftoneForImages("I"));
            mode.Verify(m => m.SetHalftoneForText("T"));
            mode.Verify(m => m.SetHalftoneForGraphics("G"));
            mode.Verify(m => m.SetHalftoneForGraphicsAndImages("GI"));
            mode.Verify(m => m.SetOverruleRGB((OverruleEmbeddedProfileIntent)8));
            mode.Verify(m => m.SetOverruleCMYK((OverruleEmbeddedProfileIntent)9));
            mode.Verify(m => m.SetPdfOutputIntent(true));
            mode.Verify(m => m.SetColorMappingGroup("House colors"));
        }
    }
}
