/*
 * Checks that profile collections and single profiles obtained through Remote behave like the
 * server-side mocks they wrap. Each test sets up Moq mocks for the server side and fetches the
 * client-side object through Remote, passing an accessor on the server interface and the mock it
 * should yield. It then calls that object and asserts that arguments reach the mock and that
 * results, out values and listener notifications come back intact. Profiles handed back to the
 * server are expected to arrive as the server's own mocks. A listener must be removable with the
 * same object that subscribed it.
 */
using System.Collections.Generic;
using Ixvera.IFace.Colori;
using Ixvera.IFace.Printqualitysettings;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class ProfileTests : Transport
    {
        /// <summary>
        /// Builds a profile mock that answers GetName with the given name, so tests can tell
        /// objects apart after they pass through Remote; every other member returns Moq's default
        /// unless a test sets it up.
        /// </summary>
        private static Mock<IProfile> Profile(string name)
        {
            var profile = new Mock<IProfile>();
            profile.Setup(p => p.GetName()).Returns(name);
            return profile;
        }

        [Fact]
        public void ProfilesTravelWholeAndNotifyTheListener()
        {
            var profiles = new Mock<IProfiles>();
            var office = Profile("Office");
            var parsed = Profile("Parsed");
            var listeners = new List<IProfilesListener>();
            var received = new List<IProfile>();
            // Records the listener objects the server mock receives, so the test can raise events
            // the way the server would; Remove works by reference, so Unsubscribe only takes
            // effect if the client sends the same listener object it subscribed with.
            profiles.Setup(p => p.Subscribe(It.IsAny<IProfilesListener>())).Callback<IProfilesListener>(listeners.Add);
            profiles.Setup(p => p.Unsubscribe(It.IsAny<IProfilesListener>())).Callback<IProfilesListener>(l => listeners.Remove(l));
            profiles.Setup(p => p.GetNames()).Returns(new List<string> { "Office", "Photo" });
            profiles.Setup(p => p.Find("Off*")).Returns(new List<string> { "Office" });
            profiles.Setup(p => p.Contains("Office")).Returns(true);
            // Moq needs a variable for an out parameter and hands back the value it holds when the
            // setup is made, so these are filled before the setups below.
            IProfile officeObject = office.Object, parsedObject = parsed.Object;
            profiles.Setup(p => p.Get("Office", out officeObject)).Returns(true);
            profiles.Setup(p => p.GetCopy("Office", out officeObject)).Returns(true);
            profiles.Setup(p => p.Parse("New", "en", "/in/new.icc", out parsedObject)).Returns(true);
            // Add and Update log the argument the server mock actually receives; the log is
            // compared with the original mocks after the calls.
            profiles.Setup(p => p.Add(It.IsAny<IProfile>())).Callback<IProfile>(received.Add).Returns(true);
            profiles.Setup(p => p.Update(It.IsAny<IProfile>())).Callback<IProfile>(received.Add).Returns(true);
            profiles.Setup(p => p.Remove("Photo")).Returns(true);
            profiles.Setup(p => p.IsInUse("Office")).Returns(true);
            var listener = new Mock<IProfilesListener>();
            var changed = new List<string>();
            // The callback calls GetName on every received profile, so profiles delivered to the
            // client's listener must still answer calls back to their mocks.
            listener.Setup(l => l.ProfilesChanged(It.IsAny<List<IProfile>>())).Callback<List<IProfile>>(l => l.ForEach(p => changed.Add(p.GetName())));

            IProfiles remote = Remote(c => c.GetInputProfiles(), profiles.Object);

            Assert.Equal(new[] { "Office", "Photo" }, remote.GetNames());
            Assert.Equal(new[] { "Office" }, remote.Find("Off*"));
            Assert.True(remote.Contains("Office"));
            Assert.True(remote.Get("Office", out IProfile got));
            Assert.Equal("Office", got.GetName());
            // No setup matches "Missing", so the loose mock returns false and leaves the out value
            // null, and the client must pass that null through unchanged.
            Assert.False(remote.Get("Missing", out IProfile missing));
            Assert.Null(missing);
            Assert.True(remote.GetCopy("Office", out IProfile copy));
            // Get and GetCopy both return the same server object, and the client is expected to
            // hand out the same instance for it.
            Assert.Same(got, copy);
            Assert.True(remote.Parse("New", "en", "/in/new.icc", out IProfile newProfile));
            Assert.True(remote.Add(newProfile));
            Assert.True(remote.Update(got));
            Assert.True(remote.Remove("Photo"));
            Assert.True(remote.IsInUse("Office"));
            // "Photo" has no IsInUse setup, so the default false must come back rather than an
            // error.
            Assert.False(remote.IsInUse("Photo"));
            // The parsed proxy passed to Add and the fetched proxy passed to Update must arrive as
            // the original server mocks, in call order.
            Assert.Equal(new[] { parsed.Object, office.Object }, received);

            remote.Subscribe(listener.Object);
            // Events are raised only through the recorded server-side listeners, so they reach the
            // client's listener only while it is subscribed.
            listeners.ForEach(l => l.ProfilesChanged(new List<IProfile> { office.Object, parsed.Object }));
            listeners.ForEach(l => l.ProfilesAdded(new List<IProfile> { parsed.Object }));
            listeners.ForEach(l => l.ProfilesRemoved(new List<IProfile>()));
            remote.Unsubscribe(listener.Object);
            // After Unsubscribe the recorded list should be empty; if this event still got
            // through, the Times.Never check below would fail.
            listeners.ForEach(l => l.ProfilesRemoved(new List<IProfile> { office.Object }));
            Assert.Equal(new[] { "Office", "Parsed" }, changed);
            listener.Verify(l => l.ProfilesAdded(It.Is<List<IProfile>>(p => p.Count == 1)), Times.Once);
            // An empty list must still be delivered, and arrive with zero elements.
            listener.Verify(l => l.ProfilesRemoved(It.Is<List<IProfile>>(p => p.Count == 0)), Times.Once);
            listener.Verify(l => l.ProfilesRemoved(It.Is<List<IProfile>>(p => p.Count == 1)), Times.Never);
        }

        [Fact]
        public void ProfileTravelsWhole()
        {
            var profile = Profile("Office");
            var profiles = new Mock<IProfiles>();
            IProfile profileObject = profile.Object;
            profiles.Setup(p => p.Get("Office", out profileObject)).Returns(true);
            // These plain data objects are compared with strict Assert.Equivalent, so every member
            // must survive the round trip.
            var input = new InputProfile { ProfileType = ProfileType.CMYK2CMYK, Name = "FOGRA39" };
            var output = new OutputProfile { ProfileType = ProfileType.RGB2CMYK, Path = "/out/office.icc" };
            var lab = new Lab { L = 50.5, A = -12.25, B = 7.75 };
            var labs = new List<Lab> { lab, new Lab { L = 90, A = 1, B = -2 } };
            // Includes an empty inner list, so an empty nested collection is checked as well as a
            // filled one.
            var channels = new List<List<int>> { new List<int> { 10, 20, 30, 40 }, new List<int>() };
            InputProfile storedInput = null;
            OutputProfile storedOutput = null;
            List<Lab> askedLabs = null;
            profile.Setup(p => p.IsFactoryInstalled()).Returns(true);
            profile.Setup(p => p.GetProfileClass()).Returns(ProfileClass.OUTPUT);
            profile.Setup(p => p.GetInputProfile()).Returns(input);
            profile.Setup(p => p.SetInputProfile(It.IsAny<InputProfile>())).Callback<InputProfile>(i => storedInput = i).Returns(true);
            profile.Setup(p => p.GetOutputProfile()).Returns(output);
            profile.Setup(p => p.SetOutputProfile(It.IsAny<OutputProfile>())).Callback<OutputProfile>(o => storedOutput = o).Returns(true);
            profile.Setup(p => p.GetDescription()).Returns("Office paper");
            // The Lab is matched by its field values rather than by reference, so the setup holds
            // if the server receives a rebuilt copy of lab.
            profile.Setup(p => p.CalculateDeviceColor(It.Is<Lab>(l => l.L == 50.5 && l.A == -12.25 && l.B == 7.75), RenderingIntent.RelativeColorimetric))
                .Returns(new List<int> { 1, 2, 3, 4 });
            profile.Setup(p => p.CalculateDeviceColors(It.IsAny<List<Lab>>())).Callback<List<Lab>>(l => askedLabs = l).Returns(channels);
            // Moq compares a list given as a setup argument element by element, so a rebuilt list
            // holding 5, 6, 7, 8 still matches.
            profile.Setup(p => p.CalculateLab(new List<int> { 5, 6, 7, 8 }, RenderingIntent.Perceptual)).Returns(lab);

            // The profile is reached through GetOutputProfiles, so this also checks that the
            // output accessor can be used.
            Assert.True(Remote(c => c.GetOutputProfiles(), profiles.Object).Get("Office", out IProfile remote));

            Assert.True(remote.IsFactoryInstalled());
            Assert.Equal(ProfileClass.OUTPUT, remote.GetProfileClass());
            Assert.Equivalent(input, remote.GetInputProfile(), strict: true);
            Assert.True(remote.SetInputProfile(input));
            Assert.Equivalent(input, storedInput, strict: true);
            Assert.Equivalent(output, remote.GetOutputProfile(), strict: true);
            Assert.True(remote.SetOutputProfile(output));
            Assert.Equivalent(output, storedOutput, strict: true);
            Assert.Equal("Office", remote.GetName());
            // SetName and SetDescription return nothing, so their arrival is checked by the Verify
            // calls at the end.
            remote.SetName("Work");
            Assert.Equal("Office paper", remote.GetDescription());
            remote.SetDescription("Work paper");
            Assert.Equal(new[] { 1, 2, 3, 4 }, remote.CalculateDeviceColor(lab, RenderingIntent.RelativeColorimetric));
            Assert.Equivalent(channels, remote.CalculateDeviceColors(labs), strict: true);
            Assert.Equivalent(labs, askedLabs, strict: true);
            Assert.Equivalent(lab, remote.CalculateLab(new List<int> { 5, 6, 7, 8 }, RenderingIntent.Perceptual), strict: true);
            profile.Verify(p => p.SetName("Work"));
            profile.Verify(p => p.SetDescription("Work paper"));
        }
    }
}
