/*
 * Checks trapping presets, procedure configuration and color validation through client objects
 * from Remote, each backed by a Moq mock. Shared fixtures with distinct values, many of them
 * fractional doubles, are sent in both directions and compared with strict equivalence. Any member
 * lost or defaulted on the way therefore fails. The mocks record the values and listeners they
 * receive. The tests then fire notifications on those recorded listeners and check that only the
 * ones sent before Unsubscribe arrive, in order.
 */
using System.Collections.Generic;
using Ixvera.IFace.Colori;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class ProcedureTests : Transport
    {
        private static readonly TrappingSettings Trapping = new TrappingSettings
        {
            ImageTrapPlacement = ImageTrapPlacement.Spread, TrapEndStyle = TrapEndStyle.Overlap, TrapJoinStyle = TrapJoinStyle.Round,
        };

        /// <summary>
        /// Every double differs from the others, so a member swapped with another on the way would
        /// fail the equivalence check.
        /// </summary>
        private static readonly MeasurementAccuracyThresholds Accuracy = new MeasurementAccuracyThresholds
        {
            Description = "Accuracy", AvgDeltaE00 = 1.5, MaxDeltaE00 = 3.25, GreenDeltaE00 = 0.75, RedDeltaE00 = 4.5,
        };

        private static readonly PurePaperwhiteCmykThresholds Paperwhite = new PurePaperwhiteCmykThresholds
        {
            Description = "Paper white", Paperwhite = 0.5, C = 1.5, M = 2.5, Y = 3.5, K = 4.5,
        };

        private static readonly G7GrayscaleComplianceTresholds G7 = new G7GrayscaleComplianceTresholds
        {
            Description = "G7", AvgDeltaLK = 1.25, AvgDeltaLCmy = 2.25, AvgDeltaChCmy = 3.25, MaxDeltaLK = 4.25, MaxDeltaLCmy = 5.25, MaxDeltaChCmy = 6.25,
        };

        /// <summary>
        /// The scenario nests a list of thresholds, each with its own tolerance object, to check
        /// that two levels of nested objects travel intact.
        /// </summary>
        private static readonly ColorValidationScenario Scenario = new ColorValidationScenario
        {
            Id = 3, Name = "Fogra check", ChartTarget = ChartTargetType.Gracol2013,
            MetricThresholds = new List<ColorValidationMetricThreshold>
            {
                new ColorValidationMetricThreshold { Type = ColorValidationType.MaxDeltaE00, Tolerance = new ValidationTolerance { Value = 35, NumberOfDecimals = 1 } },
                new ColorValidationMetricThreshold { Type = ColorValidationType.Percentile95DeltaE76, Tolerance = new ValidationTolerance { Value = 4, NumberOfDecimals = 0 } },
            },
        };

        [Fact]
        public void TrappingPresetsTravelWhole()
        {
            var presets = new Mock<ITrappingPresets>();
            var received = new List<TrappingSettings>();
            // Get answers differently for the two names. The "Unknown" result leaves
            // TrappingSettings unset, and it must come back unset too.
            presets.Setup(p => p.Get("Standard")).Returns(new GetTrappingPresetResult { Ok = true, TrappingSettings = Trapping });
            presets.Setup(p => p.Get("Unknown")).Returns(new GetTrappingPresetResult { Ok = false });
            presets.Setup(p => p.GetNames()).Returns(new List<TrappingPresetInfo>
            {
                new TrappingPresetInfo { Name = "Standard", IsDefault = true }, new TrappingPresetInfo { Name = "Fine", IsDefault = false },
            });
            // Both add and update record the settings they receive and return failure codes, which
            // shows that a failing call still carries its argument across.
            presets.Setup(p => p.AddTrappingPreset("Fine", It.IsAny<TrappingSettings>())).Callback<string, TrappingSettings>((n, s) => received.Add(s))
                .Returns(AddTrappingPresetResult.NameAlreadyExists);
            presets.Setup(p => p.UpdateTrappingPreset("Standard", It.IsAny<TrappingSettings>())).Callback<string, TrappingSettings>((n, s) => received.Add(s))
                .Returns(UpdateTrappingPresetResult.DefaultTrappingPresetCanNotBeChanged);
            presets.Setup(p => p.Remove("Fine")).Returns(true);

            ITrappingPresets remote = Remote(c => c.GetTrappingPresets(), presets.Object);

            Assert.Equivalent(new GetTrappingPresetResult { Ok = true, TrappingSettings = Trapping }, remote.Get("Standard"), strict: true);
            Assert.Equivalent(new GetTrappingPresetResult { Ok = false }, remote.Get("Unknown"), strict: true);
            Assert.Equivalent(new[] { new TrappingPresetInfo { Name = "Standard", IsDefault = true }, new TrappingPresetInfo { Name = "Fine", IsDefault = false } }, remote.GetNames(), strict: true);
            Assert.Equal(AddTrappingPresetResult.NameAlreadyExists, remote.AddTrappingPreset("Fine", Trapping));
            Assert.Equal(UpdateTrappingPresetResult.DefaultTrappingPresetCanNotBeChanged, remote.UpdateTrappingPreset("Standard", Trapping));
            // received holds the settings from AddTrappingPreset and then from
            // UpdateTrappingPreset, each equivalent to Trapping.
            Assert.Equivalent(new[] { Trapping, Trapping }, received, strict: true);
            Assert.True(remote.Remove("Fine"));
            // Only "Fine" is set up for Remove, so "Standard" yields the default of false.
            Assert.False(remote.Remove("Standard"));
        }

        [Fact]
        public void ProcedureConfigurationTravelsWholeAndNotifiesTheListener()
        {
            var procedure = new Mock<IProcedureConfiguration>();
            var withG7 = new ProcedureConfigurationThresholds { MeasurementAccuracyThresholds = Accuracy, PurePaperwhiteCmykThresholds = Paperwhite, G7GrayscaleComplianceTresholds = G7 };
            // withoutG7 leaves G7GrayscaleComplianceTresholds null, checking that a missing nested
            // object stays null after the round trip.
            var withoutG7 = new ProcedureConfigurationThresholds { MeasurementAccuracyThresholds = Accuracy, PurePaperwhiteCmykThresholds = Paperwhite };
            var listeners = new List<IProcedureConfigurationListener>();
            var received = new List<object>();
            procedure.Setup(p => p.Subscribe("client", It.IsAny<IProcedureConfigurationListener>())).Callback<string, IProcedureConfigurationListener>((c, l) => listeners.Add(l));
            procedure.Setup(p => p.Unsubscribe(It.IsAny<IProcedureConfigurationListener>())).Callback<IProcedureConfigurationListener>(l => listeners.Remove(l));
            // The configuration is chosen by sensor: ILS gets withG7 and I1 gets withoutG7.
            procedure.Setup(p => p.GetProcedureConfiguration(SensorType.ILS)).Returns(withG7);
            procedure.Setup(p => p.GetProcedureConfiguration(SensorType.I1)).Returns(withoutG7);
            // Update setups exist only for ILS. The I1 call below falls through to the default of
            // false and adds nothing to received.
            procedure.Setup(p => p.UpdateMeasurementAccuracyThresholds(SensorType.ILS, It.IsAny<MeasurementAccuracyThresholds>()))
                .Callback<SensorType, MeasurementAccuracyThresholds>((s, a) => received.Add(a)).Returns(true);
            procedure.Setup(p => p.UpdatePurePaperwhiteCmykThresholds(SensorType.ILS, It.IsAny<PurePaperwhiteCmykThresholds>()))
                .Callback<SensorType, PurePaperwhiteCmykThresholds>((s, p) => received.Add(p)).Returns(true);
            var listener = new Mock<IProcedureConfigurationListener>();
            var notices = new List<object>();
            // Each listener setup is tied to one sensor, so a notification arriving with a
            // different sensor value would not be recorded.
            listener.Setup(l => l.ProcedureConfigurationChanged(SensorType.I1, It.IsAny<ProcedureConfigurationThresholds>()))
                .Callback<SensorType, ProcedureConfigurationThresholds>((s, t) => notices.Add(t));
            listener.Setup(l => l.MeasurementAccuracyThresholdsChanged(SensorType.ILS, It.IsAny<MeasurementAccuracyThresholds>()))
                .Callback<SensorType, MeasurementAccuracyThresholds>((s, t) => notices.Add(t));
            listener.Setup(l => l.PurePaperwhiteCmykThresholdsChanged(SensorType.ILS, It.IsAny<PurePaperwhiteCmykThresholds>()))
                .Callback<SensorType, PurePaperwhiteCmykThresholds>((s, t) => notices.Add(t));

            IProcedureConfiguration remote = Remote(c => c.GetProcedureConfiguration(), procedure.Object);

            Assert.Equivalent(withG7, remote.GetProcedureConfiguration(SensorType.ILS), strict: true);
            Assert.Equivalent(withoutG7, remote.GetProcedureConfiguration(SensorType.I1), strict: true);
            Assert.True(remote.UpdateMeasurementAccuracyThresholds(SensorType.ILS, Accuracy));
            Assert.True(remote.UpdatePurePaperwhiteCmykThresholds(SensorType.ILS, Paperwhite));
            Assert.False(remote.UpdatePurePaperwhiteCmykThresholds(SensorType.I1, Paperwhite));
            // Only the two ILS updates were recorded, in call order, which confirms that the I1
            // call never matched.
            Assert.Equivalent(new object[] { Accuracy, Paperwhite }, received, strict: true);

            remote.Subscribe("client", listener.Object);
            // After Subscribe the recorded list holds one listener, so each of these three
            // notifications is delivered once.
            listeners.ForEach(l => l.ProcedureConfigurationChanged(SensorType.I1, withoutG7));
            listeners.ForEach(l => l.MeasurementAccuracyThresholdsChanged(SensorType.ILS, Accuracy));
            listeners.ForEach(l => l.PurePaperwhiteCmykThresholdsChanged(SensorType.ILS, Paperwhite));
            remote.Unsubscribe(listener.Object);
            // Unsubscribe emptied the list, so this change carrying withG7 is not delivered and
            // notices keeps three entries.
            listeners.ForEach(l => l.ProcedureConfigurationChanged(SensorType.I1, withG7));
            Assert.Equivalent(new object[] { withoutG7, Accuracy, Paperwhite }, notices, strict: true);
        }

        [Fact]
        public void ColorValidationTravelsWholeAndNotifiesTheListener()
        {
            var validation = new Mock<IColorValidation>();
            var configuration = new ColorValidationConfiguration { MeasurementMode = MeasurementModeType.M1, WhitePointScaling = WhitePointScalingType.SCCA };
            var listeners = new List<IColorValidationListener>();
            var received = new List<object>();
            List<int> removed = null;
            validation.Setup(v => v.Subscribe("client", It.IsAny<IColorValidationListener>())).Callback<string, IColorValidationListener>((c, l) => listeners.Add(l));
            validation.Setup(v => v.Unsubscribe(It.IsAny<IColorValidationListener>())).Callback<IColorValidationListener>(l => listeners.Remove(l));
            validation.Setup(v => v.GetColorValidationScenario("Fogra check"))
                .Returns(new GetColorValidationScenarioResult { ResultCode = GetColorValidationScenarioResultCode.Success, ColorValidationScenario = Scenario });
            // The not-found result leaves ColorValidationScenario unset, and strict equivalence
            // requires that it arrives unset.
            validation.Setup(v => v.GetColorValidationScenario("Unknown"))
                .Returns(new GetColorValidationScenarioResult { ResultCode = GetColorValidationScenarioResultCode.ScenarioNotFound });
            validation.Setup(v => v.AddColorValidationScenario(It.IsAny<ColorValidationScenario>())).Callback<ColorValidationScenario>(received.Add)
                .Returns(AddColorValidationScenarioResult.NameAlreadyExists);
            validation.Setup(v => v.UpdateColorValidationScenario(It.IsAny<ColorValidationScenario>())).Callback<ColorValidationScenario>(received.Add)
                .Returns(UpdateColorValidationScenarioResult.UpdateNotAllowed);
            // One result comes back for two ids, so the length of the result list is decided by
            // the server.
            validation.Setup(v => v.RemoveColorValidationScenarios(It.IsAny<List<int>>())).Callback<List<int>>(i => removed = i)
                .Returns(new List<RemoveScenarioResult> { new RemoveScenarioResult { ResultCode = RemoveScenarioResultCode.RemovalNotAllowed, Id = 3 } });
            validation.Setup(v => v.GetColorValidationConfiguration()).Returns(configuration);
            // UpdateColorValidationConfiguration returns nothing, so its argument can only be
            // observed through received.
            validation.Setup(v => v.UpdateColorValidationConfiguration(It.IsAny<ColorValidationConfiguration>())).Callback<ColorValidationConfiguration>(received.Add);
            var listener = new Mock<IColorValidationListener>();
            var notices = new List<object>();
            listener.Setup(l => l.ColorValidationScenarioChanged(It.IsAny<ColorValidationScenario>())).Callback<ColorValidationScenario>(notices.Add);
            listener.Setup(l => l.ColorValidationScenarioAdded(It.IsAny<ColorValidationScenario>())).Callback<ColorValidationScenario>(notices.Add);
            // The removed ids arrive as one List<int>, which is stored as a single notice entry.
            listener.Setup(l => l.ColorValidationScenariosRemoved(It.IsAny<List<int>>())).Callback<List<int>>(notices.Add);

            IColorValidation remote = Remote(c => c.GetColorValidation(), validation.Object);

            Assert.Equivalent(new GetColorValidationScenarioResult { ResultCode = GetColorValidationScenarioResultCode.Success, ColorValidationScenario = Scenario },
                remote.GetColorValidationScenario("Fogra check"), strict: true);
            Assert.Equivalent(new GetColorValidationScenarioResult { ResultCode = GetColorValidationScenarioResultCode.ScenarioNotFound },
                remote.GetColorValidationScenario("Unknown"), strict: true);
            Assert.Equal(AddColorValidationScenarioResult.NameAlreadyExists, remote.AddColorValidationScenario(Scenario));
            Assert.Equal(UpdateColorValidationScenarioResult.UpdateNotAllowed, remote.UpdateColorValidationScenario(Scenario));
            Assert.Equivalent(new[] { new RemoveScenarioResult { ResultCode = RemoveScenarioResultCode.RemovalNotAllowed, Id = 3 } },
                remote.RemoveColorValidationScenarios(new List<int> { 3, 4 }), strict: true);
            // Uses Equal rather than Equivalent, so the order 3 then 4 must be kept.
            Assert.Equal(new[] { 3, 4 }, removed);
            Assert.Equivalent(configuration, remote.GetColorValidationConfiguration(), strict: true);
            remote.UpdateColorValidationConfiguration(configuration);
            // received mixes types in call order: the scenario from Add, the scenario from Update,
            // then the configuration.
            Assert.Equivalent(new object[] { Scenario, Scenario, configuration }, received, strict: true);

            remote.Subscribe("client", listener.Object);
            listeners.ForEach(l => l.ColorValidationScenarioChanged(Scenario));
            listeners.ForEach(l => l.ColorValidationScenarioAdded(Scenario));
            listeners.ForEach(l => l.ColorValidationScenariosRemoved(new List<int> { 3 }));
            remote.Unsubscribe(listener.Object);
            // This is sent after Unsubscribe, so the removal of id 4 is not delivered.
            listeners.ForEach(l => l.ColorValidationScenariosRemoved(new List<int> { 4 }));
            // The expected order is Changed, Added, then the removal list holding only 3.
            Assert.Equivalent(new object[] { Scenario, Scenario, new[] { 3 } }, notices, strict: true);
        }
    }
}
