/*
 * Checks that conversion-data calls on a client object from Remote reach the Moq mock, and that a
 * listener passed as an argument is called back. During SetIlsConversionData the mock invokes the
 * listener it received, with true for key "ils" and false for "bad". Verify runs right after each
 * call, so the notice must already have reached listener by the time the call returns.
 */
using Ixvera.IFace.Colori;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class ConversionDataTests : Transport
    {
        [Fact]
        public void ConversionDataTravelsWholeAndReportsToTheListener()
        {
            var data = new Mock<IConversionData>();
            data.Setup(d => d.GetIlsConversionData("ils")).Returns("/data/ils.bin");
            data.Setup(d => d.SetIlsConversionData("ils", "/in/ils.bin", It.IsAny<IConversionDataListener>()))
                .Callback<string, string, IConversionDataListener>((k, p, l) => l.ConversionDataSet(true));
            data.Setup(d => d.SetIlsConversionData("bad", "/in/bad.bin", It.IsAny<IConversionDataListener>()))
                .Callback<string, string, IConversionDataListener>((k, p, l) => l.ConversionDataSet(false));
            var listener = new Mock<IConversionDataListener>();

            IConversionData remote = Remote(c => c.GetConversionData(), data.Object);

            Assert.Equal("/data/ils.bin", remote.GetIlsConversionData("ils"));
            remote.SetIlsConversionData("ils", "/in/ils.bin", listener.Object);
            listener.Verify(l => l.ConversionDataSet(true), Times.Once);
            remote.SetIlsConversionData("bad", "/in/bad.bin", listener.Object);
            listener.Verify(l => l.ConversionDataSet(false), Times.Once);
            remote.ClearIlsConversionData("ils");
            data.Verify(d => d.ClearIlsConversionData("ils"), Times.Once);
        }
    }
}
