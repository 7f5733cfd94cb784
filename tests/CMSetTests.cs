/*
 * Checks, with Moq mocks of ICMSets and ICMSet, that the set collection and a single set fetched
 * from it through Remote answer the way the mocks were set up. Names, lists and nested curve data
 * must come back intact, and setters and clears must reach the mock set with the same arguments.
 * Calls keyed by halftone and sheet side are matched with the Side helper, which compares members,
 * so the HalftoneSheetSide the mock receives need not be the FineBack instance. Listener events
 * are fired at the listeners the mock collected, and Verify then counts which of them reached the
 * subscribed listener.
 */
using System.Collections.Generic;
using Ixvera.IFace.Colori;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class CMSetTests : Transport
    {
        /// <summary>
        /// Moq matcher for any HalftoneSheetSide whose Halftone is "Fine" and whose SheetSide is
        /// Back. Inside a Setup or Verify expression it matches by those two members, not by
        /// reference.
        /// </summary>
        private static HalftoneSheetSide Side()
        {
            return It.Is<HalftoneSheetSide>(h => h.Halftone == "Fine" && h.SheetSide == SheetSide.Back);
        }

        /// <summary>
        /// The value the test sends. Its members satisfy Side(), so calls made with it hit the
        /// Side() setups.
        /// </summary>
        private static readonly HalftoneSheetSide FineBack = new HalftoneSheetSide { Halftone = "Fine", SheetSide = SheetSide.Back };

        /// <summary>
        /// Builds distinct curves from a start value. For example, Curves(10) gives C {10, 11}, M
        /// {12}, an empty Y and K {13, 14, 15}, so lists of zero, one, two and three points are all
        /// covered, and different starts give curves that can be told apart.
        /// </summary>
        private static CMYKCurves Curves(int start)
        {
            return new CMYKCurves
            {
                C = new List<int> { start, start + 1 },
                M = new List<int> { start + 2 },
                Y = new List<int>(),
                K = new List<int> { start + 3, start + 4, start + 5 },
            };
        }

        [Fact]
        public void CMSetsTravelWholeAndNotifyTheListener()
        {
            var sets = new Mock<ICMSets>();
            var set = new Mock<ICMSet>();
            set.Setup(s => s.GetDescription()).Returns("Office paper");
            var listeners = new List<ICMSetsListener>();
            List<string> profiles = null;
            sets.Setup(s => s.SubscribeCMSetsListener(It.IsAny<ICMSetsListener>())).Callback<ICMSetsListener>(listeners.Add);
            sets.Setup(s => s.UnsubscribeCMSetsListener(It.IsAny<ICMSetsListener>())).Callback<ICMSetsListener>(l => listeners.Remove(l));
            sets.Setup(s => s.GetNames()).Returns(new List<string> { "Office", "Glossy" });
            sets.Setup(s => s.Find("G*")).Returns(new List<string> { "Glossy" });
            sets.Setup(s => s.Contains("Office")).Returns(true);
            sets.Setup(s => s.Get("Office")).Returns(set.Object);
            // Keeps the profile list it receives, so the test can check it arrived with both names
            // in order.
            sets.Setup(s => s.Add("New", It.IsAny<List<string>>())).Callback<string, List<string>>((n, p) => profiles = p).Returns(true);
            sets.Setup(s => s.Remove("Old")).Returns(true);
            sets.Setup(s => s.Rename("Office", "Work")).Returns(true);
            sets.Setup(s => s.Copy("Office", "Copy")).Returns(true);
            var listener = new Mock<ICMSetsListener>();

            ICMSets remote = Remote(c => c.GetCMSets(), sets.Object);

            Assert.Equal(new[] { "Office", "Glossy" }, remote.GetNames());
            Assert.Equal(new[] { "Glossy" }, remote.Find("G*"));
            Assert.True(remote.Contains("Office"));
            // Contains was set up only for "Office", so the loose mock answers false for "Glossy",
            // and that default false must come back through the remote.
            Assert.False(remote.Contains("Glossy"));
            // Get gives a set object whose calls reach the mock set, which returns its configured
            // description.
            Assert.Equal("Office paper", remote.Get("Office").GetDescription());
            Assert.True(remote.Add("New", new List<string> { "ProfA", "ProfB" }));
            Assert.Equal(new[] { "ProfA", "ProfB" }, profiles);
            Assert.True(remote.Remove("Old"));
            Assert.True(remote.Rename("Office", "Work"));
            Assert.True(remote.Copy("Office", "Copy"));

            remote.SubscribeCMSetsListener(listener.Object);
            // Events are fired at the listeners the mock collected. Verify below then checks which
            // of them reached listener.Object.
            listeners.ForEach(l => l.OnCMSetRename("Office", "Work"));
            listeners.ForEach(l => l.OnCMSetRemove("Old"));
            remote.UnsubscribeCMSetsListener(listener.Object);
            // Fired after unsubscribing; the Times.Never check requires that it not reach the
            // listener.
            listeners.ForEach(l => l.OnCMSetRemove("Other"));
            listener.Verify(l => l.OnCMSetRename("Office", "Work"), Times.Once);
            listener.Verify(l => l.OnCMSetRemove("Old"), Times.Once);
            listener.Verify(l => l.OnCMSetRemove("Other"), Times.Never);
        }

        [Fact]
        public void CMSetTravelsWholePerHalftoneAndSheetSide()
        {
            var set = new Mock<ICMSet>();
            // Mixes one-point and empty control-point lists, so the equivalence check covers both
            // sizes.
            var adjustment = new CmykCurveSettings
            {
                Name = "Warm",
                C = new List<CurveControlPoint> { new CurveControlPoint { X = 1, Y = 2 } },
                M = new List<CurveControlPoint>(),
                Y = new List<CurveControlPoint> { new CurveControlPoint { X = 3, Y = 4 } },
                K = new List<CurveControlPoint>(),
            };
            var target = new CalibrationTarget { Curves = Curves(40) };
            var media = new MediaSpecification { Name = "Coated 130g" };
            var paperwhite = new PurePaperwhiteCmyk { Cmyk = new CMYK { C = 1, M = 2, Y = 3, K = 4 } };
            var sets = new Mock<ICMSets>();
            sets.Setup(s => s.Get("Office")).Returns(set.Object);
            set.Setup(s => s.IsFactoryInstalled()).Returns(true);
            set.Setup(s => s.GetDescription()).Returns("Office paper");
            set.Setup(s => s.GetProfile("Fine")).Returns("ProfA");
            // Each Side() setup answers only for the Fine and back combination; any other halftone
            // or side would not match it.
            set.Setup(s => s.GetCalibration(Side())).Returns(Curves(10));
            set.Setup(s => s.GetCalibrationDate(Side())).Returns("2026-11-30");
            set.Setup(s => s.GetCalibrationTarget(Side())).Returns(target);
            set.Setup(s => s.HasCalibrationTarget(Side())).Returns(true);
            set.Setup(s => s.HasCalibration(Side())).Returns(true);
            set.Setup(s => s.GetAdjustment("Fine")).Returns(adjustment);
            set.Setup(s => s.GetCalibrationInterval()).Returns(14);
            set.Setup(s => s.IsG7()).Returns(true);
            set.Setup(s => s.HasMediaForCalibration()).Returns(true);
            set.Setup(s => s.GetMediaForCalibration()).Returns(media);
            set.Setup(s => s.HasPurePaperwhiteCmyk(Side())).Returns(true);
            set.Setup(s => s.GetPurePaperwhiteCmyk(Side())).Returns(paperwhite);
            // The five setters whose argument is an object record it here in call order, so one
            // strict comparison checks all of them.
            var calls = new List<object>();
            set.Setup(s => s.SetCalibration(Side(), It.IsAny<CMYKCurves>())).Callback<HalftoneSheetSide, CMYKCurves>((h, c) => calls.Add(c));
            set.Setup(s => s.SetCalibrationTarget(Side(), It.IsAny<CalibrationTarget>())).Callback<HalftoneSheetSide, CalibrationTarget>((h, t) => calls.Add(t));
            set.Setup(s => s.SetAdjustment("Fine", It.IsAny<CmykCurveSettings>())).Callback<string, CmykCurveSettings>((h, a) => calls.Add(a));
            set.Setup(s => s.SetMediaForCalibration(It.IsAny<MediaSpecification>())).Callback<MediaSpecification>(calls.Add);
            set.Setup(s => s.SetPurePaperwhiteCmyk(Side(), It.IsAny<PurePaperwhiteCmyk>())).Callback<HalftoneSheetSide, PurePaperwhiteCmyk>((h, p) => calls.Add(p));

            // Remote builds the collection, and Get then yields the remote set, because the mock
            // collection returns set.Object for "Office".
            ICMSet remote = Remote(c => c.GetCMSets(), sets.Object).Get("Office");

            Assert.True(remote.IsFactoryInstalled());
            Assert.Equal("Office paper", remote.GetDescription());
            Assert.Equal("ProfA", remote.GetProfile("Fine"));
            // Curves(10) is built anew here, so the check compares members, not identity.
            Assert.Equivalent(Curves(10), remote.GetCalibration(FineBack), strict: true);
            Assert.Equal("2026-11-30", remote.GetCalibrationDate(FineBack));
            Assert.Equivalent(target, remote.GetCalibrationTarget(FineBack), strict: true);
            Assert.True(remote.HasCalibrationTarget(FineBack));
            Assert.True(remote.HasCalibration(FineBack));
            Assert.Equivalent(adjustment, remote.GetAdjustment("Fine"), strict: true);
            Assert.Equal(14, remote.GetCalibrationInterval());
            Assert.True(remote.IsG7());
            Assert.True(remote.HasMediaForCalibration());
            Assert.Equivalent(media, remote.GetMediaForCalibration(), strict: true);
            Assert.True(remote.HasPurePaperwhiteCmyk(FineBack));
            Assert.Equivalent(paperwhite, remote.GetPurePaperwhiteCmyk(FineBack), strict: true);

            // Thirteen writes in a row. Those with scalar arguments are checked by Verify, and the
            // rest are checked through calls.
            remote.SetDescription("Plain paper");
            remote.SetProfile("Fine", "ProfB");
            remote.SetCalibration(FineBack, Curves(20));
            remote.SetCalibrationTarget(FineBack, target);
            remote.ClearCalibrationTarget(FineBack);
            remote.ClearCalibration(FineBack);
            remote.SetCalibrationInterval(7);
            remote.SetAdjustment("Fine", adjustment);
            remote.ClearAdjustment("Fine");
            remote.SetG7(true);
            remote.SetMediaForCalibration(media);
            remote.ClearMediaForCalibration();
            remote.SetPurePaperwhiteCmyk(FineBack, paperwhite);

            // Verify without a Times argument only requires at least one matching call.
            set.Verify(s => s.SetDescription("Plain paper"));
            set.Verify(s => s.SetProfile("Fine", "ProfB"));
            set.Verify(s => s.ClearCalibrationTarget(Side()));
            set.Verify(s => s.ClearCalibration(Side()));
            set.Verify(s => s.SetCalibrationInterval(7));
            set.Verify(s => s.ClearAdjustment("Fine"));
            set.Verify(s => s.SetG7(true));
            set.Verify(s => s.ClearMediaForCalibration());
            // The expected order follows the setter calls: SetCalibration, SetCalibrationTarget,
            // SetAdjustment, SetMediaForCalibration, SetPurePaperwhiteCmyk.
            Assert.Equivalent(new object[] { Curves(20), target, adjustment, media, paperwhite }, calls, strict: true);
        }

        [Fact]
        public void CombinedCurvesTakeTheGivenCurvesAndLeaveOutTheMissingOnes()
        {
            var set = new Mock<ICMSet>();
            var sets = new Mock<ICMSets>();
            sets.Setup(s => s.Get("Office")).Returns(set.Object);
            // Filled by the callback, so the test can see what arrived for each optional argument.
            OptionalCMYKCurves job = null, ink = null;
            // Matches only when the flags arrive as true and then false, so swapped flags would
            // not match and would not return Curves(30).
            set.Setup(s => s.GetCombined(Side(), It.IsAny<OptionalCMYKCurves>(), It.IsAny<OptionalCMYKCurves>(), true, false))
                .Callback<HalftoneSheetSide, OptionalCMYKCurves, OptionalCMYKCurves, bool, bool>((h, j, i, c, a) => { job = j; ink = i; })
                .Returns(Curves(30));

            ICMSet remote = Remote(c => c.GetCMSets(), sets.Object).Get("Office");
            // The job argument has no Curves and the ink argument has Curves(50), which covers
            // both absent and present curves.
            CMYKCurves combined = remote.GetCombined(FineBack, new OptionalCMYKCurves(), new OptionalCMYKCurves { Curves = Curves(50) }, true, false);

            Assert.Equivalent(Curves(30), combined, strict: true);
            // Absent curves must still be null after the trip, while the given ones arrive equal.
            Assert.Null(job.Curves);
            Assert.Equivalent(Curves(50), ink.Curves, strict: true);
        }
    }
}
