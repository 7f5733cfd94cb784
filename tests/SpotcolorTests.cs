/*
 * Checks that the spot color collection, single spot colors and spot color libraries obtained
 * through Remote pass calls, arguments and out values to the server mocks and bring the results
 * back. It also checks that library events reach the client's listener. Spot colors and libraries
 * returned by the server must come back as client objects that answer GetName, with one client
 * instance per server object. When passed to the server again, they must turn back into the
 * original mocks. Shared Lab and CMYK values are compared by their fields after the trip.
 */
using System.Collections.Generic;
using Ixvera.IFace.Colori;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class SpotcolorTests : Transport
    {
        /// <summary>
        /// Fractional and negative-free values with several decimal places check that floating
        /// fields cross in full; strict Assert.Equivalent and field-wise It.Is matchers compare
        /// them.
        /// </summary>
        private static readonly Lab Red = new Lab { L = 48.5, A = 70.25, B = 45.75 };
        private static readonly CMYKType Cmyk = new CMYKType { C = 0.5, M = 99.5, Y = 80, K = 2.25 };

        /// <summary>
        /// Builds a spot color mock that answers GetName with the given name, so tests can tell
        /// objects apart after they pass through Remote.
        /// </summary>
        private static Mock<ISpotcolor> Spotcolor(string name)
        {
            var spotcolor = new Mock<ISpotcolor>();
            spotcolor.Setup(s => s.GetName()).Returns(name);
            return spotcolor;
        }

        [Fact]
        public void SpotcolorsTravelWhole()
        {
            var spotcolors = new Mock<ISpotcolors>();
            var red = Spotcolor("Red");
            var blue = Spotcolor("Blue");
            var library = new Mock<ISpotcolorLibrary>();
            library.Setup(l => l.GetName()).Returns("House");
            // Moq reads out values from these variables when each setup is made, so they are
            // filled first.
            ISpotcolor redObject = red.Object, blueObject = blue.Object;
            ISpotcolorLibrary libraryObject = library.Object;
            string exported = "/out/house.acb";
            var data = new List<SpotColorData> { new SpotColorData { Name = "Red", Lab = Red } };
            // Collects the arguments of both ResetSpotcolor and Remove in one list, so the final
            // assertion also checks the order of the two calls.
            var received = new List<object>();
            spotcolors.Setup(s => s.ResetSpotcolor(It.IsAny<List<ISpotcolor>>())).Callback<List<ISpotcolor>>(received.AddRange);
            spotcolors.Setup(s => s.ResetLibrary(library.Object)).Returns(true);
            spotcolors.Setup(s => s.ExportLibrary(library.Object, out exported)).Returns(true);
            spotcolors.Setup(s => s.ParseLibrary("/in/house.acb", out libraryObject)).Returns(true);
            spotcolors.Setup(s => s.AddLibrary("/in/house.acb", out libraryObject)).Returns(true);
            // Enum results are built from raw numbers, and the test only checks that the same
            // numbers come back.
            spotcolors.Setup(s => s.RemoveLibrary(library.Object)).Returns((SpotcolorsRemoveResult)2);
            spotcolors.Setup(s => s.GetNames("House")).Returns(new List<string> { "Red", "Blue" });
            spotcolors.Setup(s => s.GetSpotColorData("House")).Returns(data);
            spotcolors.Setup(s => s.Find("House", "R*", 3, 9)).Returns(new List<ISpotcolor> { red.Object });
            spotcolors.Setup(s => s.Contains("Red")).Returns(true);
            spotcolors.Setup(s => s.Get("Red", out redObject)).Returns(true);
            spotcolors.Setup(s => s.GetFromLibrary("Blue", "House", out blueObject)).Returns(true);
            spotcolors.Setup(s => s.Update(blue.Object)).Returns(true);
            spotcolors.Setup(s => s.GetCopy("Red", "House", out redObject)).Returns(true);
            // The Lab is matched by field values, so a rebuilt copy of Red on the server side
            // still matches.
            spotcolors.Setup(s => s.Add("Green", It.Is<Lab>(l => l.L == Red.L && l.A == Red.A && l.B == Red.B))).Returns(true);
            // Remove returns two results, which the client must receive in the same order.
            spotcolors.Setup(s => s.Remove(It.IsAny<List<ISpotcolor>>())).Callback<List<ISpotcolor>>(received.AddRange)
                .Returns(new List<SpotcolorsRemoveResult> { (SpotcolorsRemoveResult)1, (SpotcolorsRemoveResult)0 });
            spotcolors.Setup(s => s.Copy("Red", "Dark red")).Returns(true);
            // The CMYK argument is captured rather than matched, then compared field by field
            // after the call.
            CMYKType chartCmyk = null;
            spotcolors.Setup(s => s.CreateTestChart("/out/chart.pdf", "Red", "Office", "Fine", It.IsAny<CMYKType>(), 10, "Coated", 210, 297))
                .Callback<string, string, string, string, CMYKType, int, string, int, int>((f, n, c, h, cmyk, s, m, w, he) => chartCmyk = cmyk).Returns(true);

            ISpotcolors remote = Remote(c => c.GetSpotcolors(), spotcolors.Object);

            Assert.True(remote.Get("Red", out ISpotcolor remoteRed));
            Assert.Equal("Red", remoteRed.GetName());
            Assert.True(remote.GetFromLibrary("Blue", "House", out ISpotcolor remoteBlue));
            Assert.Equal("Blue", remoteBlue.GetName());
            Assert.True(remote.GetCopy("Red", "House", out ISpotcolor copy));
            // Get and GetCopy return the same server object, so the client must hand out the same
            // instance.
            Assert.Same(remoteRed, copy);
            Assert.True(remote.ParseLibrary("/in/house.acb", out ISpotcolorLibrary parsed));
            Assert.Equal("House", parsed.GetName());
            Assert.True(remote.AddLibrary("/in/house.acb", out ISpotcolorLibrary added));
            // ParseLibrary and AddLibrary return the same server library, so both out values must
            // be one client object.
            Assert.Same(parsed, added);
            // The setups from here on match library.Object exactly, so the proxy passed back must
            // arrive as that mock.
            Assert.True(remote.ResetLibrary(parsed));
            Assert.True(remote.ExportLibrary(parsed, out string path));
            Assert.Equal("/out/house.acb", path);
            Assert.Equal((SpotcolorsRemoveResult)2, remote.RemoveLibrary(parsed));
            // Logs red then blue; Remove below logs blue then red, giving the order checked at the
            // end.
            remote.ResetSpotcolor(new List<ISpotcolor> { remoteRed, remoteBlue });
            Assert.Equal(new[] { "Red", "Blue" }, remote.GetNames("House"));
            Assert.Equivalent(data, remote.GetSpotColorData("House"), strict: true);
            // Find's single result must be the same client instance already handed out for red.
            Assert.Same(remoteRed, Assert.Single(remote.Find("House", "R*", 3, 9)));
            Assert.True(remote.Contains("Red"));
            Assert.True(remote.Update(remoteBlue));
            Assert.True(remote.Add("Green", Red));
            Assert.Equal(new[] { (SpotcolorsRemoveResult)1, (SpotcolorsRemoveResult)0 }, remote.Remove(new List<ISpotcolor> { remoteBlue, remoteRed }));
            Assert.True(remote.Copy("Red", "Dark red"));
            Assert.True(remote.CreateTestChart("/out/chart.pdf", "Red", "Office", "Fine", Cmyk, 10, "Coated", 210, 297));
            Assert.Equivalent(Cmyk, chartCmyk, strict: true);
            // Four entries in call order show that every proxy passed in a list turned back into
            // its own server mock.
            Assert.Equal(new object[] { red.Object, blue.Object, blue.Object, red.Object }, received);
        }

        [Fact]
        public void SpotcolorTravelsWhole()
        {
            var red = Spotcolor("Red");
            var spotcolors = new Mock<ISpotcolors>();
            ISpotcolor redObject = red.Object;
            spotcolors.Setup(s => s.Get("Red", out redObject)).Returns(true);
            // Each context nests a CMYKType, so nested data objects are checked as well as flat
            // ones.
            var contexts = new List<CMYKContext>
            {
                new CMYKContext { CMSet = "Office", Halftone = "Fine", Tint = 50, Cmyk = Cmyk },
                new CMYKContext { CMSet = "Glossy", Halftone = "Coarse", Tint = 100, Cmyk = new CMYKType { C = 1, M = 2, Y = 3, K = 4 } },
            };
            CMYKType stored = null;
            red.Setup(s => s.IsChanged()).Returns(true);
            red.Setup(s => s.IsInUse()).Returns(true);
            red.Setup(s => s.GetLab()).Returns(Red);
            red.Setup(s => s.GetCMYK("Office", "Fine", 50)).Returns(Cmyk);
            red.Setup(s => s.SetCMYK("Office", "Fine", 60, It.IsAny<CMYKType>())).Callback<string, string, int, CMYKType>((c, h, t, v) => stored = v).Returns(true);
            red.Setup(s => s.UnsetCMYK("Office", "Fine", 70)).Returns(true);
            red.Setup(s => s.GetCustomCMYKValues()).Returns(contexts);
            // An empty result must arrive as an empty list, not null, for Assert.Empty to pass.
            red.Setup(s => s.GetCMYKTints("Office", "Fine")).Returns(new List<CMYKContext>());
            red.Setup(s => s.IsFactoryInstalled()).Returns(true);

            Assert.True(Remote(c => c.GetSpotcolors(), spotcolors.Object).Get("Red", out ISpotcolor remote));

            Assert.True(remote.IsChanged());
            // IsPredefined has no setup, so Moq's default false must come back.
            Assert.False(remote.IsPredefined());
            Assert.True(remote.IsInUse());
            Assert.Equal("Red", remote.GetName());
            remote.SetName("Dark red");
            Assert.Equivalent(Red, remote.GetLab(), strict: true);
            Assert.Equivalent(Cmyk, remote.GetCMYK("Office", "Fine", 50), strict: true);
            Assert.True(remote.SetCMYK("Office", "Fine", 60, Cmyk));
            Assert.Equivalent(Cmyk, stored, strict: true);
            Assert.True(remote.UnsetCMYK("Office", "Fine", 70));
            Assert.Equivalent(contexts, remote.GetCustomCMYKValues(), strict: true);
            Assert.Empty(remote.GetCMYKTints("Office", "Fine"));
            Assert.True(remote.IsFactoryInstalled());
            // OnCalibrationComplete returns nothing, so its arrival is checked by Verify below.
            remote.OnCalibrationComplete();
            red.Verify(s => s.SetName("Dark red"));
            red.Verify(s => s.OnCalibrationComplete());
        }

        [Fact]
        public void SpotcolorLibraryTravelsWholeAndNotifiesTheListener()
        {
            var library = new Mock<ISpotcolorLibrary>();
            library.Setup(l => l.GetName()).Returns("House");
            library.Setup(l => l.SetName("Home")).Returns(true);
            library.Setup(l => l.GetDescription()).Returns("House colors");
            library.Setup(l => l.SetDescription("Home colors")).Returns(true);
            library.Setup(l => l.GetLibraryType()).Returns(SpotcolorLibraryType.Imported);
            var spotcolors = new Mock<ISpotcolors>();
            ISpotcolorLibrary libraryObject = library.Object;
            spotcolors.Setup(s => s.ParseLibrary("/in/house.acb", out libraryObject)).Returns(true);
            var listeners = new List<ISpotcolorLibraryListener>();
            spotcolors.Setup(s => s.Subscribe(It.IsAny<ISpotcolorLibraryListener>())).Callback<ISpotcolorLibraryListener>(listeners.Add);
            spotcolors.Setup(s => s.Unsubscribe(It.IsAny<ISpotcolorLibraryListener>())).Callback<ISpotcolorLibraryListener>(l => listeners.Remove(l));
            var listener = new Mock<ISpotcolorLibraryListener>();
            var notices = new List<string>();
            // Each callback calls GetName on the library it receives, so the library delivered to
            // the client must still answer calls to its mock.
            listener.Setup(l => l.LibraryAdded(It.IsAny<ISpotcolorLibrary>())).Callback<ISpotcolorLibrary>(l => notices.Add("added " + l.GetName()));
            listener.Setup(l => l.LibraryChanged(It.IsAny<ISpotcolorLibrary>())).Callback<ISpotcolorLibrary>(l => notices.Add("changed " + l.GetName()));
            listener.Setup(l => l.LibraryRemoved(It.IsAny<ISpotcolorLibrary>())).Callback<ISpotcolorLibrary>(l => notices.Add("removed " + l.GetName()));

            ISpotcolors remote = Remote(c => c.GetSpotcolors(), spotcolors.Object);
            Assert.True(remote.ParseLibrary("/in/house.acb", out ISpotcolorLibrary remoteLibrary));

            Assert.Equal("House", remoteLibrary.GetName());
            Assert.True(remoteLibrary.SetName("Home"));
            // No setup matches "House", so the loose mock returns false, and the client must pass
            // that false through.
            Assert.False(remoteLibrary.SetName("House"));
            Assert.Equal("House colors", remoteLibrary.GetDescription());
            Assert.True(remoteLibrary.SetDescription("Home colors"));
            Assert.Equal(SpotcolorLibraryType.Imported, remoteLibrary.GetLibraryType());

            remote.Subscribe(listener.Object);
            listeners.ForEach(l => l.LibraryAdded(library.Object));
            listeners.ForEach(l => l.LibraryChanged(library.Object));
            listeners.ForEach(l => l.LibraryRemoved(library.Object));
            remote.Unsubscribe(listener.Object);
            // After Unsubscribe the recorded list is empty, so no fourth notice appears in the
            // list checked below.
            listeners.ForEach(l => l.LibraryRemoved(library.Object));
            Assert.Equal(new[] { "added House", "changed House", "removed House" }, notices);
        }
    }
}
