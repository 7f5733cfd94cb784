/*
 * Checks that each color-mapping operation, called on a client object obtained through Remote,
 * reaches a Moq mock with its arguments intact and returns the mock's result field for field. The
 * mock records what arrives: mappings go into received, ids into removed, and subscribed listeners
 * into listeners. The test then compares those recordings and the returned values with what was
 * sent and set up. The second half subscribes a listener and fires notifications on whatever
 * listener object the mock recorded. It checks that only the notifications sent before Unsubscribe
 * arrive, and in their order.
 */
using System.Collections.Generic;
using Ixvera.IFace.Colori;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class ColorMappingTests : Transport
    {
        /// <summary>
        /// The two fixed mappings differ in SourceType and fill the unused source with an empty RGB
        /// or CMYK, so both color shapes make the round trip. This one also carries an empty
        /// SourceSpotcolor.
        /// </summary>
        private static readonly ColorMapping FromRgb = new ColorMapping
        {
            Id = 7, SourceType = ColorMappingSourceType.RGB, SourceRgb = new RGB { R = 250, G = 10, B = 20 },
            SourceCmyk = new CMYK(), SourceSpotcolor = "", TargetSpotcolor = "Brand red",
        };

        /// <summary>
        /// Carries a CMYK source and a non-empty SourceSpotcolor, the counterpart of FromRgb's
        /// empty one.
        /// </summary>
        private static readonly ColorMapping FromCmyk = new ColorMapping
        {
            Id = 8, SourceType = ColorMappingSourceType.CMYK, SourceRgb = new RGB(), SourceCmyk = new CMYK { C = 1, M = 90, Y = 80, K = 5 },
            SourceSpotcolor = "Old red", TargetSpotcolor = "Brand red",
        };

        [Fact]
        public void ColorMappingsTravelWholeAndNotifyTheListener()
        {
            var mappings = new Mock<IColorMappings>();
            var spotcolor = new Mock<ISpotcolor>();
            spotcolor.Setup(s => s.GetName()).Returns("Brand red");
            var group = new ColorMappingGroup { Id = 3, Name = "Brand", Description = "Brand colors", ColorMappings = new List<ColorMapping> { FromRgb, FromCmyk } };
            var empty = new ColorMappingGroup { Id = 4, Name = "Empty", Description = "", ColorMappings = new List<ColorMapping>() };
            var listeners = new List<IColorMappingsListener>();
            var received = new List<ColorMapping>();
            // Stays null unless RemoveColorMappings reaches the mock, so the later Assert.Equal
            // fails clearly if the call never arrives.
            List<int> removed = null;
            // Subscribe records whatever listener object the server side receives, not the test's
            // own mock. Invoking the recorded entries later is how the test sends notifications
            // back toward the client.
            mappings.Setup(m => m.Subscribe("client", It.IsAny<IColorMappingsListener>())).Callback<string, IColorMappingsListener>((c, l) => listeners.Add(l));
            mappings.Setup(m => m.Unsubscribe(It.IsAny<IColorMappingsListener>())).Callback<IColorMappingsListener>(l => listeners.Remove(l));
            mappings.Setup(m => m.GetPredefinedSpotcolors()).Returns(new List<ISpotcolor> { spotcolor.Object });
            // Moq's out-argument setup hands group back through the out parameter when the name is
            // "Brand". Any other name falls through to the mock default of false.
            mappings.Setup(m => m.GetColorMappingGroupByName("Brand", out group)).Returns(true);
            mappings.Setup(m => m.AddColorMappingGroup("New", "New colors"))
                .Returns(new ColorMappingGroupUpdateResult { ResultCode = ColorMappingGroupUpdateResultCode.Success, Id = 5 });
            mappings.Setup(m => m.UpdateColorMappingGroup(3, "Brand 2", "Brand colors 2"))
                .Returns(new ColorMappingGroupUpdateResult { ResultCode = ColorMappingGroupUpdateResultCode.FailureNonUniqueName, Id = 3 });
            mappings.Setup(m => m.RemoveColorMappingGroup(4))
                .Returns(new ColorMappingGroupRemoveResult { ResultCode = (ColorMappingGroupRemoveResultCode)1, Id = 4 });
            // Only group id 3 is set up. The canned FailureOverlappingSourceColor and Id 9 must
            // come back unchanged even though the result reports a failure.
            mappings.Setup(m => m.AddColorMappingToGroup(3, It.IsAny<ColorMapping>())).Callback<int, ColorMapping>((g, m) => received.Add(m))
                .Returns(new ColorMappingUpdateResult { ResultCode = ColorMappingUpdateResultCode.FailureOverlappingSourceColor, Id = 9 });
            mappings.Setup(m => m.UpdateColorMapping(It.IsAny<ColorMapping>())).Callback<ColorMapping>(received.Add)
                .Returns(new ColorMappingUpdateResult { ResultCode = ColorMappingUpdateResultCode.Success, Id = 8 });
            mappings.Setup(m => m.RemoveColorMappings(It.IsAny<List<int>>())).Callback<List<int>>(i => removed = i)
                .Returns(new List<ColorMappingRemoveResult> { new ColorMappingRemoveResult { ResultCode = (ColorMappingRemoveResultCode)1, Id = 7 } });
            // Move and Copy answer only for the exact id pairs 7 to 4 and 8 to 4.
            mappings.Setup(m => m.MoveColorMapping(7, 4)).Returns(new ColorMappingCopyResult { ResultCode = (ColorMappingCopyResultCode)2, Id = 7 });
            mappings.Setup(m => m.CopyColorMapping(8, 4)).Returns(new ColorMappingCopyResult { ResultCode = ColorMappingCopyResultCode.Success, Id = 11 });
            mappings.Setup(m => m.CopyColorMappingsToNewGroup(3, "Copy", "Copied"))
                .Returns(new ColorMappingGroupUpdateResult { ResultCode = ColorMappingGroupUpdateResultCode.Success, Id = 12 });
            var listener = new Mock<IColorMappingsListener>();
            var notices = new List<object>();
            listener.Setup(l => l.ColorMappingGroupsChanged(It.IsAny<List<ColorMappingGroup>>())).Callback<List<ColorMappingGroup>>(notices.Add);
            listener.Setup(l => l.ColorMappingGroupsAdded(It.IsAny<List<ColorMappingGroup>>())).Callback<List<ColorMappingGroup>>(notices.Add);
            listener.Setup(l => l.ColorMappingGroupsRemoved(It.IsAny<List<ColorMappingGroup>>())).Callback<List<ColorMappingGroup>>(notices.Add);

            // From here on every call goes through remote, so each assertion compares what came
            // back across the connection with what the mock returned.
            IColorMappings remote = Remote(c => c.GetColorMappings(), mappings.Object);

            Assert.Equal("Brand red", Assert.Single(remote.GetPredefinedSpotcolors()).GetName());
            Assert.True(remote.GetColorMappingGroupByName("Brand", out ColorMappingGroup got));
            // Strict equivalence compares all members recursively, including the nested mapping
            // list and its RGB and CMYK values, so a dropped or defaulted field fails.
            Assert.Equivalent(group, got, strict: true);
            Assert.Equivalent(new ColorMappingGroupUpdateResult { ResultCode = ColorMappingGroupUpdateResultCode.Success, Id = 5 }, remote.AddColorMappingGroup("New", "New colors"), strict: true);
            Assert.Equivalent(new ColorMappingGroupUpdateResult { ResultCode = ColorMappingGroupUpdateResultCode.FailureNonUniqueName, Id = 3 }, remote.UpdateColorMappingGroup(3, "Brand 2", "Brand colors 2"), strict: true);
            Assert.Equivalent(new ColorMappingGroupRemoveResult { ResultCode = (ColorMappingGroupRemoveResultCode)1, Id = 4 }, remote.RemoveColorMappingGroup(4), strict: true);
            Assert.Equivalent(new ColorMappingUpdateResult { ResultCode = ColorMappingUpdateResultCode.FailureOverlappingSourceColor, Id = 9 }, remote.AddColorMappingToGroup(3, FromRgb), strict: true);
            Assert.Equivalent(new ColorMappingUpdateResult { ResultCode = ColorMappingUpdateResultCode.Success, Id = 8 }, remote.UpdateColorMapping(FromCmyk), strict: true);
            // received holds the mappings as the mock saw them, in call order: FromRgb from
            // AddColorMappingToGroup, then FromCmyk from UpdateColorMapping.
            Assert.Equivalent(new[] { FromRgb, FromCmyk }, received, strict: true);
            // Two ids go in but one result comes out, so the length of the result list is the
            // server's and is not tied to the input count.
            Assert.Equivalent(new[] { new ColorMappingRemoveResult { ResultCode = (ColorMappingRemoveResultCode)1, Id = 7 } }, remote.RemoveColorMappings(new List<int> { 7, 8 }), strict: true);
            // Uses Equal rather than Equivalent, so the order 7 then 8 must be kept.
            Assert.Equal(new[] { 7, 8 }, removed);
            Assert.Equivalent(new ColorMappingCopyResult { ResultCode = (ColorMappingCopyResultCode)2, Id = 7 }, remote.MoveColorMapping(7, 4), strict: true);
            Assert.Equivalent(new ColorMappingCopyResult { ResultCode = ColorMappingCopyResultCode.Success, Id = 11 }, remote.CopyColorMapping(8, 4), strict: true);
            Assert.Equivalent(new ColorMappingGroupUpdateResult { ResultCode = ColorMappingGroupUpdateResultCode.Success, Id = 12 }, remote.CopyColorMappingsToNewGroup(3, "Copy", "Copied"), strict: true);

            remote.Subscribe("client", listener.Object);
            // After Subscribe the recorded list holds one entry, so each notification sent through
            // ForEach is delivered to listener exactly once.
            listeners.ForEach(l => l.ColorMappingGroupsChanged(new List<ColorMappingGroup> { group }));
            listeners.ForEach(l => l.ColorMappingGroupsAdded(new List<ColorMappingGroup> { empty }));
            // An empty group list is sent to check that it arrives as an empty list and is still
            // delivered.
            listeners.ForEach(l => l.ColorMappingGroupsRemoved(new List<ColorMappingGroup>()));
            remote.Unsubscribe(listener.Object);
            // Unsubscribe removed the recorded listener, so this notification reaches no one and
            // notices stays at three entries.
            listeners.ForEach(l => l.ColorMappingGroupsRemoved(new List<ColorMappingGroup> { group }));
            // The expected entries are arrays. Strict equivalence matches them element by element
            // against the received lists, in the order Changed, Added, Removed.
            Assert.Equivalent(new object[] { new[] { group }, new[] { empty }, new ColorMappingGroup[0] }, notices, strict: true);
        }
    }
}
