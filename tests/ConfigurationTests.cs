/*
 * Checks the configuration-level services reached through Client and Server: settings, opened
 * configurations, input and output profiles, color defaults with a listener, and curve presets.
 * Each is compared with what its Moq mock returned or received. The last three tests look at proxy
 * lifetime. The same server object comes back as the same client proxy until ReleaseReferences is
 * called. Releasing on one thread while handing out on another leaves the dictionary from
 * ServedStubs at its starting size. A proxy dropped to the garbage collector is cleaned up without
 * holding up finalization while that dictionary is locked. ServePresets builds the shared setup
 * for those three tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Ixvera.IFace.Colori;
using Ixvera.IFace.Printqualitysettings;
using Ixvera.Proglibs.Ipc2;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class ConfigurationTests : Transport
    {
        [Fact]
        public void SettingsTravelWhole()
        {
            var settings = new Mock<ISettings>();
            // Server is set up so that asking for "printer" returns settings.
            // Client.GetSettingsServer then reaches it through the connection.
            Server.Setup(s => s.GetSettingsServer("printer")).Returns(settings.Object);
            var items = new List<SettingItem>
            {
                new SettingItem { Key = "Resolution", Values = new List<string> { "600", "1200" } },
                new SettingItem { Key = "Empty", Values = new List<string>() },
            };
            // PossibleValues nests lists of lists, with an empty inner list as the second element.
            var possible = new PossibleValues { Values = new List<List<string>> { new List<string> { "600", "1200" }, new List<string>() } };
            List<SettingItem> stored = null;
            List<string> asked = null;
            settings.Setup(s => s.SetSetting(It.IsAny<List<SettingItem>>())).Callback<List<SettingItem>>(i => stored = i);
            // GetSetting ignores the keys and always returns items. asked captures the keys so the
            // test can check they arrived in order.
            settings.Setup(s => s.GetSetting(It.IsAny<List<string>>())).Callback<List<string>>(k => asked = k).Returns(items);
            settings.Setup(s => s.GetPossibleValues("Resolution")).Returns(possible);

            ISettings remote = Client.GetSettingsServer("printer");
            remote.SetSetting(items);
            List<SettingItem> read = remote.GetSetting(new List<string> { "Resolution", "Empty" });

            Assert.Equivalent(items, stored, strict: true);
            Assert.Equal(new[] { "Resolution", "Empty" }, asked);
            Assert.Equivalent(items, read, strict: true);
            Assert.Equivalent(possible, remote.GetPossibleValues("Resolution"), strict: true);
        }

        [Fact]
        public void ConfigurationValuesTravelWhole()
        {
            var configuration = new Mock<IConfiguration>();
            configuration.Setup(c => c.GetHalftoneNames()).Returns(new List<string> { "Fine", "Coarse" });
            configuration.Setup(c => c.GetProfileDirectory()).Returns("/profiles");
            configuration.Setup(c => c.GetLastCalibrationCompletedDate()).Returns("2026-12-14");
            // OpenConfiguration matches only the name "main" with these two flags in this order.
            // Any other combination would get the mock default.
            Server.Setup(s => s.OpenConfiguration("main", false, true)).Returns(configuration.Object);

            IConfiguration remote = Client.OpenConfiguration("main", false, true);

            Assert.Equal(new[] { "Fine", "Coarse" }, remote.GetHalftoneNames());
            Assert.Equal("/profiles", remote.GetProfileDirectory());
            // These calls return nothing. The Verify calls with Times.Once below confirm that each
            // reached the mock exactly once.
            remote.CalibrationProcedureCompleted();
            Assert.Equal("2026-12-14", remote.GetLastCalibrationCompletedDate());
            remote.Close();

            configuration.Verify(c => c.CalibrationProcedureCompleted(), Times.Once);
            configuration.Verify(c => c.Close(), Times.Once);
        }

        [Fact]
        public void InputAndOutputProfilesAreTheServersTwoObjects()
        {
            var input = new Mock<IProfiles>();
            var output = new Mock<IProfiles>();
            var configuration = new Mock<IConfiguration>();
            configuration.Setup(c => c.GetInputProfiles()).Returns(input.Object);
            configuration.Setup(c => c.GetOutputProfiles()).Returns(output.Object);
            Server.Setup(s => s.OpenConfiguration("main", true, false)).Returns(configuration.Object);

            IConfiguration remote = Client.OpenConfiguration("main", true, false);

            // The two mocks are separate server objects, so the client must return two different
            // proxies even though both come from the same configuration.
            Assert.NotSame(remote.GetInputProfiles(), remote.GetOutputProfiles());
        }

        [Fact]
        public void ColorDefaultsTravelWholeAndNotifyTheListener()
        {
            var defaults = new Mock<IColorDefaults>();
            defaults.Setup(d => d.GetDeviceRGBProfile()).Returns("sRGB");
            defaults.Setup(d => d.GetDeviceRGBIntent()).Returns(RenderingIntent.Saturation);
            defaults.Setup(d => d.GetDeviceCMYKProfile()).Returns("ISO Coated");
            defaults.Setup(d => d.GetDeviceCMYKIntent()).Returns(RenderingIntent.AbsoluteColorimetric);
            defaults.Setup(d => d.GetBlackAndWhite()).Returns(true);
            defaults.Setup(d => d.GetCMYKSaturationIntentICCComplient()).Returns(true);
            defaults.Setup(d => d.GetImageMoireReduction()).Returns((ImageMoireReduction)2);
            defaults.Setup(d => d.GetSpotcolorMatching()).Returns(true);
            defaults.Setup(d => d.GetDefaultCMSet()).Returns("Office");
            defaults.Setup(d => d.GetDefaultColorMode()).Returns("Photo");
            defaults.Setup(d => d.GetOverruleRGB()).Returns((OverruleEmbeddedProfileIntent)3);
            defaults.Setup(d => d.GetOverruleCMYK()).Returns((OverruleEmbeddedProfileIntent)4);
            defaults.Setup(d => d.GetHalftoneForImages()).Returns("Images");
            defaults.Setup(d => d.GetHalftoneForText()).Returns("Text");
            defaults.Setup(d => d.GetHalftoneForGraphics()).Returns("Graphics");
            defaults.Setup(d => d.GetHalftoneForGraphicsAndImages()).Returns("Both");
            defaults.Setup(d => d.GetMaximumCoveragePriority()).Returns((MaximumCoveragePriority)1);
            defaults.Setup(d => d.GetForceBlackOverprint()).Returns((ForceBlackOverprint)5);
            defaults.Setup(d => d.GetBlackpointCompensationType()).Returns((BlackpointCompensation)6);
            var listeners = new List<IColorDefaultsListener>();
            // Subscribe records the listener as the server saw it, so calling the recorded entries
            // below sends a notification back toward the client listener.
            defaults.Setup(d => d.Subscribe(It.IsAny<IColorDefaultsListener>())).Callback<IColorDefaultsListener>(listeners.Add);
            defaults.Setup(d => d.Unsubscribe(It.IsAny<IColorDefaultsListener>())).Callback<IColorDefaultsListener>(l => listeners.Remove(l));
            var listener = new Mock<IColorDefaultsListener>();

            IColorDefaults remote = Remote(c => c.GetColorDefaults(), defaults.Object);

            Assert.Equal("sRGB", remote.GetDeviceRGBProfile());
            Assert.Equal(RenderingIntent.Saturation, remote.GetDeviceRGBIntent());
            Assert.Equal("ISO Coated", remote.GetDeviceCMYKProfile());
            Assert.Equal(RenderingIntent.AbsoluteColorimetric, remote.GetDeviceCMYKIntent());
            Assert.True(remote.GetBlackAndWhite());
            // BlackPreservation, ImageSmoothing, PDFOverprint and PdfOutputIntent have no setup,
            // so their asserts expect false.
            Assert.False(remote.GetBlackPreservation());
            Assert.True(remote.GetCMYKSaturationIntentICCComplient());
            Assert.False(remote.GetImageSmoothing());
            Assert.Equal((ImageMoireReduction)2, remote.GetImageMoireReduction());
            Assert.False(remote.GetPDFOverprint());
            Assert.True(remote.GetSpotcolorMatching());
            Assert.Equal("Office", remote.GetDefaultCMSet());
            Assert.Equal("Photo", remote.GetDefaultColorMode());
            Assert.False(remote.GetPdfOutputIntent());
            Assert.Equal((OverruleEmbeddedProfileIntent)3, remote.GetOverruleRGB());
            Assert.Equal((OverruleEmbeddedProfileIntent)4, remote.GetOverruleCMYK());
            Assert.Equal("Images", remote.GetHalftoneForImages());
            Assert.Equal("Text", remote.GetHalftoneForText());
            Assert.Equal("Graphics", remote.GetHalftoneForGraphics());
            Assert.Equal("Both", remote.GetHalftoneForGraphicsAndImages());
            Assert.Equal((MaximumCoveragePriority)1, remote.GetMaximumCoveragePriority());
            Assert.Equal((ForceBlackOverprint)5, remote.GetForceBlackOverprint());
            Assert.Equal((BlackpointCompensation)6, remote.GetBlackpointCompensationType());
            remote.SetDefaultCMSet("Glossy");
            // SetDefaultCMSet is the only setter exercised here, and it must arrive exactly once
            // with "Glossy".
            defaults.Verify(d => d.SetDefaultCMSet("Glossy"), Times.Once);

            remote.Subscribe(listener.Object);
            listeners.ForEach(l => l.OnColorDefaultsChanged());
            remote.Unsubscribe(listener.Object);
            // After Unsubscribe the recorded list is empty, so this second notification goes
            // nowhere and Times.Once below holds. A second delivery would make it fail.
            listeners.ForEach(l => l.OnColorDefaultsChanged());
            listener.Verify(l => l.OnColorDefaultsChanged(), Times.Once);
        }

        [Fact]
        public void CurvePresetsTravelWhole()
        {
            var presets = new Mock<ICurvePresets>();
            // The four curves hold two, one, zero and one points, which covers an empty list and
            // the end values 0 and 255.
            var preset = new CmykCurveSettings
            {
                Name = "Warm",
                C = new List<CurveControlPoint> { new CurveControlPoint { X = 0, Y = 5 }, new CurveControlPoint { X = 255, Y = 250 } },
                M = new List<CurveControlPoint> { new CurveControlPoint { X = 128, Y = 120 } },
                Y = new List<CurveControlPoint>(),
                K = new List<CurveControlPoint> { new CurveControlPoint { X = 64, Y = 70 } },
            };
            CmykCurveSettings added = null;
            presets.Setup(p => p.GetNames()).Returns(new List<string> { "Warm", "Cold" });
            // The out-argument setup hands preset back for "Warm". got must then match it member
            // for member.
            presets.Setup(p => p.Get("Warm", out preset)).Returns(true);
            presets.Setup(p => p.Add(It.IsAny<CmykCurveSettings>())).Callback<CmykCurveSettings>(p => added = p);
            presets.Setup(p => p.Remove("Cold")).Returns(true);

            ICurvePresets remote = Remote(c => c.GetCurvePresets(), presets.Object);

            Assert.Equal(new[] { "Warm", "Cold" }, remote.GetNames());
            Assert.True(remote.Get("Warm", out CmykCurveSettings got));
            Assert.Equivalent(preset, got, strict: true);
            remote.Add(preset);
            Assert.Equivalent(preset, added, strict: true);
            Assert.True(remote.Remove("Cold"));
            // Only "Cold" is set up for Remove, so "Warm" returns the default of false.
            Assert.False(remote.Remove("Warm"));
        }

        [Fact]
        public void ReleasedProxyFreesTheServersStubAndTheSameObjectComesBackAsTheSameProxy()
        {
            // Each lifetime test starts from a configuration served by ServePresets, whose
            // GetCurvePresets always returns the same mock.
            IConfiguration remote = ServePresets();

            ICurvePresets first = remote.GetCurvePresets();
            // Two fetches of the same server object yield the very same proxy, so the client keeps
            // one proxy per server object while that proxy is live.
            Assert.Same(first, remote.GetCurvePresets());
            ((IProxy)first).ReleaseReferences();

            // After release, any call through the old proxy is expected to throw. The exact
            // exception type is not checked.
            Assert.ThrowsAny<System.Exception>(() => first.GetNames());
            ICurvePresets again = remote.GetCurvePresets();
            // Fetching again after release creates a fresh proxy instead of returning the released
            // one.
            Assert.NotSame(first, again);
            ((IProxy)first).ReleaseReferences();
            Assert.Equal(new[] { "Warm" }, again.GetNames());
        }

        [Fact]
        public void AProxyHandedOutWhileItIsReleasedKeepsItsReferenceAndLeavesNoStubBehind()
        {
            IConfiguration remote = ServePresets();
            // The count taken before the race is the baseline that the dictionary must return to
            // at the end.
            IDictionary stubs = ServedStubs();
            int before = stubs.Count;
            var held = new List<ICurvePresets>();

            // The background task fetches and immediately releases the presets 3000 times.
            // Meanwhile the main thread fetches 3000 more and keeps them, so hand-outs and
            // releases of one server object interleave.
            Task releasing = Task.Run(() =>
            {
                for (int i = 0; i < 3000; i++) ((IProxy)remote.GetCurvePresets()).ReleaseReferences();
            });
            for (int i = 0; i < 3000; i++) held.Add(remote.GetCurvePresets());
            releasing.Wait();
            // held may repeat one proxy many times, since a live proxy is returned again. The
            // HashSet releases each distinct proxy once.
            foreach (ICurvePresets presets in new HashSet<ICurvePresets>(held)) ((IProxy)presets).ReleaseReferences();

            // With every held proxy released, the count must equal the baseline. An entry left
            // over from the race would leave the count higher.
            Assert.Equal(before, stubs.Count);
        }

        [Fact]
        public void ADroppedProxyIsReleasedWithoutHoldingUpTheFinalizerThreadWhileTheServerIsBusy()
        {
            IConfiguration remote = ServePresets();
            IDictionary stubs = ServedStubs();
            int before = stubs.Count;

            // Drop fetches a presets proxy and lets it go unreferenced. NoInlining keeps that
            // temporary inside Drop's own frame, so the collector can treat it as unreachable once
            // Drop returns.
            Drop(remote);
            // Holding the dictionary's lock stands in for a busy server. If finalization waited on
            // this lock, WaitForPendingFinalizers would not finish within 2000 ms and the assert
            // would fail.
            lock (stubs)
            {
                GC.Collect();
                // Running the wait on a pool thread lets Wait give up after 2000 ms instead of
                // hanging the test.
                Assert.True(Task.Run(GC.WaitForPendingFinalizers).Wait(2000));
            }
            // Once the lock is released, cleanup must bring the count back to the baseline within
            // 2000 ms. The check reads the count under the same lock.
            Assert.True(SpinWait.SpinUntil(() => { lock (stubs) return stubs.Count == before; }, 2000));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Drop(IConfiguration remote)
        {
            remote.GetCurvePresets();
        }

        /// <summary>
        /// Serves a configuration named "main" with both flags false, whose curve presets know only
        /// "Warm". Each call builds new mocks and sets up Server again.
        /// </summary>
        private IConfiguration ServePresets()
        {
            var presets = new Mock<ICurvePresets>();
            presets.Setup(p => p.GetNames()).Returns(new List<string> { "Warm" });
            var configuration = new Mock<IConfiguration>();
            configuration.Setup(c => c.GetCurvePresets()).Returns(presets.Object);
            Server.Setup(s => s.OpenConfiguration("main", false, false)).Returns(configuration.Object);
            return Client.OpenConfiguration("main", false, false);
        }
    }
}
