/*
 * Checks, with Moq mocks of IColorBars and IInformationBars, that calls made on the object Remote
 * returns reach the mock with the same arguments and bring back results equal to what the mock
 * returned. The tests also check that listener callbacks reach a subscribed listener only until it
 * unsubscribes. Each test sets up a mock, builds the remote with Remote, drives calls on it, and
 * compares the recorded arguments and notices with Assert.Equivalent in strict mode. The mocked
 * Subscribe and Unsubscribe add to and remove from a local listeners list, and events are fired by
 * walking that list, so the order subscribe, fire, unsubscribe, fire matters.
 */
using System.Collections.Generic;
using Ixvera.IFace.Colori;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class BarTests : Transport
    {
        /// <summary>
        /// Shared by the add and update calls, so the received list is expected to hold this same
        /// bar twice.
        /// </summary>
        private static readonly ColorBar Bar = new ColorBar { Id = 4, Name = "Fogra strip" };

        /// <summary>
        /// Two fields with different FieldId values, so the nested list must come back with both
        /// entries in order.
        /// </summary>
        private static readonly InformationBar Info = new InformationBar
        {
            Id = 6, Name = "Job info",
            Fields = new List<InformationBarField>
            {
                new InformationBarField { FieldId = InformationBarFieldId.JobName, Text = "" },
                new InformationBarField { FieldId = InformationBarFieldId.UserDefined, Text = "Proof" },
            },
        };

        [Fact]
        public void ColorBarsTravelWholeAndNotifyTheListener()
        {
            var bars = new Mock<IColorBars>();
            var listeners = new List<IColorBarListener>();
            var received = new List<ColorBar>();
            List<int> removed = null;
            // Stores whatever listener object arrives on the mock side, so later events are fired
            // at what the remote actually passed in, not at listener.Object directly.
            bars.Setup(b => b.Subscribe(It.IsAny<IColorBarListener>())).Callback<IColorBarListener>(listeners.Add);
            bars.Setup(b => b.Unsubscribe(It.IsAny<IColorBarListener>())).Callback<IColorBarListener>(l => listeners.Remove(l));
            bars.Setup(b => b.GetColorBar("Fogra strip")).Returns(new GetColorBarResult { ResultType = BarResultType.Success, ColorBar = Bar });
            bars.Setup(b => b.ParseColorBar("/in/strip.cbar")).Returns(new ParseColorBarResult { ResultType = ParseColorBarResultType.Success, ColorBar = Bar });
            // AddColorBar and UpdateColorBar both record their argument into received, so the
            // later check expects one bar per call, in call order.
            bars.Setup(b => b.AddColorBar(It.IsAny<ColorBar>())).Callback<ColorBar>(received.Add).Returns(new AddBarResult { ResultType = BarResultType.Success, Id = 9 });
            // Answers with a failure value so the test shows a non-success enum value comes back
            // unchanged.
            bars.Setup(b => b.UpdateColorBar(It.IsAny<ColorBar>())).Callback<ColorBar>(received.Add).Returns(BarResultType.FailureFactoryInstalled);
            // Returns one result per id sent, here two for the ids 4 and 5, and keeps the id list
            // so its arrival can be checked.
            bars.Setup(b => b.RemoveColorBars(It.IsAny<List<int>>())).Callback<List<int>>(i => removed = i)
                .Returns(new List<BarResultType> { BarResultType.Success, BarResultType.FailureNonExistent });
            bars.Setup(b => b.ExportColorBar(4)).Returns(new ExportColorBarResult { ResultType = BarResultType.Success, Path = "/out/strip.cbar" });
            var listener = new Mock<IColorBarListener>();
            var notices = new List<object>();
            // All three callbacks append their argument to one notices list, so the final check
            // covers both the order of the events and their payloads.
            listener.Setup(l => l.ColorBarChanged(It.IsAny<ColorBar>())).Callback<ColorBar>(notices.Add);
            listener.Setup(l => l.ColorBarsAdded(It.IsAny<List<ColorBar>>())).Callback<List<ColorBar>>(notices.Add);
            listener.Setup(l => l.ColorBarsRemoved(It.IsAny<List<ColorBar>>())).Callback<List<ColorBar>>(notices.Add);

            // The calls below go through remote, and their results are compared with what the mock
            // was set to return.
            IColorBars remote = Remote(c => c.GetColorBars(), bars.Object);

            // With strict: true, Assert.Equivalent also fails when the actual object has members
            // that the expected one lacks.
            Assert.Equivalent(new GetColorBarResult { ResultType = BarResultType.Success, ColorBar = Bar }, remote.GetColorBar("Fogra strip"), strict: true);
            Assert.Equivalent(new ParseColorBarResult { ResultType = ParseColorBarResultType.Success, ColorBar = Bar }, remote.ParseColorBar("/in/strip.cbar"), strict: true);
            Assert.Equivalent(new AddBarResult { ResultType = BarResultType.Success, Id = 9 }, remote.AddColorBar(Bar), strict: true);
            Assert.Equal(BarResultType.FailureFactoryInstalled, remote.UpdateColorBar(Bar));
            Assert.Equivalent(new[] { Bar, Bar }, received, strict: true);
            Assert.Equal(new[] { BarResultType.Success, BarResultType.FailureNonExistent }, remote.RemoveColorBars(new List<int> { 4, 5 }));
            Assert.Equal(new[] { 4, 5 }, removed);
            Assert.Equivalent(new ExportColorBarResult { ResultType = BarResultType.Success, Path = "/out/strip.cbar" }, remote.ExportColorBar(4), strict: true);

            remote.Subscribe(listener.Object);
            // Fires through the listener the mock received; the events can only reach
            // listener.Object if the subscription made it through.
            listeners.ForEach(l => l.ColorBarChanged(Bar));
            listeners.ForEach(l => l.ColorBarsAdded(new List<ColorBar> { Bar }));
            // An empty list, so the last expected notice is an empty bar array.
            listeners.ForEach(l => l.ColorBarsRemoved(new List<ColorBar>()));
            remote.Unsubscribe(listener.Object);
            // The assertion below expects only three notices, so this event, fired after
            // Unsubscribe, must not reach the listener.
            listeners.ForEach(l => l.ColorBarChanged(Bar));
            // The expected order matches the firing order: the changed bar, the one-element added
            // list, then the empty removed list.
            Assert.Equivalent(new object[] { Bar, new[] { Bar }, new ColorBar[0] }, notices, strict: true);
        }

        [Fact]
        public void BarLookupsThatFailCarryNoBar()
        {
            var bars = new Mock<IColorBars>();
            bars.Setup(b => b.GetColorBar("Unknown")).Returns(new GetColorBarResult { ResultType = BarResultType.FailureNonExistent });
            bars.Setup(b => b.ParseColorBar("/in/bad.cbar")).Returns(new ParseColorBarResult { ResultType = ParseColorBarResultType.FailureInvalidFile });
            var informationBars = new Mock<IInformationBars>();
            informationBars.Setup(b => b.GetInformationBar("Unknown")).Returns(new GetInformationBarResult { ResultType = BarResultType.FailureNonExistent });

            IColorBars remote = Remote(c => c.GetColorBars(), bars.Object);
            // A second remote is built the same way, picked by its own selector, so one test
            // covers both interfaces.
            IInformationBars remoteInformation = Remote(c => c.GetInformationBars(), informationBars.Object);

            Assert.Equivalent(new GetColorBarResult { ResultType = BarResultType.FailureNonExistent }, remote.GetColorBar("Unknown"), strict: true);
            Assert.Equivalent(new ParseColorBarResult { ResultType = ParseColorBarResultType.FailureInvalidFile }, remote.ParseColorBar("/in/bad.cbar"), strict: true);
            Assert.Equivalent(new GetInformationBarResult { ResultType = BarResultType.FailureNonExistent }, remoteInformation.GetInformationBar("Unknown"), strict: true);
        }

        [Fact]
        public void InformationBarsTravelWholeAndNotifyTheListener()
        {
            var bars = new Mock<IInformationBars>();
            var listeners = new List<IInformationBarListener>();
            var received = new List<InformationBar>();
            List<int> removed = null;
            bars.Setup(b => b.Subscribe(It.IsAny<IInformationBarListener>())).Callback<IInformationBarListener>(listeners.Add);
            bars.Setup(b => b.Unsubscribe(It.IsAny<IInformationBarListener>())).Callback<IInformationBarListener>(l => listeners.Remove(l));
            bars.Setup(b => b.GetInformationBar("Job info")).Returns(new GetInformationBarResult { ResultType = BarResultType.Success, InformationBar = Info });
            // Returns a failure type together with an Id, to check that both members come back
            // even when the type is not success.
            bars.Setup(b => b.AddInformationBar(It.IsAny<InformationBar>())).Callback<InformationBar>(received.Add).Returns(new AddBarResult { ResultType = BarResultType.FailureNonUniqueName, Id = 6 });
            bars.Setup(b => b.UpdateInformationBar(It.IsAny<InformationBar>())).Callback<InformationBar>(received.Add).Returns(BarResultType.Failure);
            // Gets and returns empty lists, which covers the zero-element case in both directions.
            bars.Setup(b => b.RemoveInformationBars(It.IsAny<List<int>>())).Callback<List<int>>(i => removed = i).Returns(new List<BarResultType>());
            var listener = new Mock<IInformationBarListener>();
            var notices = new List<object>();
            listener.Setup(l => l.InformationBarChanged(It.IsAny<InformationBar>())).Callback<InformationBar>(notices.Add);
            listener.Setup(l => l.InformationBarsAdded(It.IsAny<List<InformationBar>>())).Callback<List<InformationBar>>(notices.Add);
            listener.Setup(l => l.InformationBarsRemoved(It.IsAny<List<InformationBar>>())).Callback<List<InformationBar>>(notices.Add);

            IInformationBars remote = Remote(c => c.GetInformationBars(), bars.Object);

            Assert.Equivalent(new GetInformationBarResult { ResultType = BarResultType.Success, InformationBar = Info }, remote.GetInformationBar("Job info"), strict: true);
            Assert.Equivalent(new AddBarResult { ResultType = BarResultType.FailureNonUniqueName, Id = 6 }, remote.AddInformationBar(Info), strict: true);
            Assert.Equal(BarResultType.Failure, remote.UpdateInformationBar(Info));
            Assert.Equivalent(new[] { Info, Info }, received, strict: true);
            // The result and the captured ids must both be empty. Assert.Empty throws on null, so
            // removed must hold a list that actually arrived at the mock.
            Assert.Empty(remote.RemoveInformationBars(new List<int>()));
            Assert.Empty(removed);

            remote.Subscribe(listener.Object);
            listeners.ForEach(l => l.InformationBarChanged(Info));
            listeners.ForEach(l => l.InformationBarsAdded(new List<InformationBar> { Info }));
            // A two-element removed list, to set against the empty one in the color-bar test.
            listeners.ForEach(l => l.InformationBarsRemoved(new List<InformationBar> { Info, Info }));
            remote.Unsubscribe(listener.Object);
            listeners.ForEach(l => l.InformationBarChanged(Info));
            // Three notices in firing order. The changed event after Unsubscribe must not add a
            // fourth.
            Assert.Equivalent(new object[] { Info, new[] { Info }, new[] { Info, Info } }, notices, strict: true);
        }
    }
}
