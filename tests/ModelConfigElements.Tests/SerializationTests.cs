/*
 * Deserializes model JSON with DataContractJsonSerializer as a concrete model type. The check is
 * that members the JSON leaves out still take the model's own values, even though this serializer
 * creates the object without running its constructor.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using ModelConfigElements;
using Xunit;

namespace ModelConfigElements.Tests;

public class SerializationTests
{
    /// <summary>
    /// Reads as the concrete type T, so the right model's defaults apply, then casts to the base so
    /// the asserts reach the shared members.
    /// </summary>
    private static ModelConfig Read<T>(string json) where T : ModelConfig =>
        (ModelConfig)new DataContractJsonSerializer(typeof(T)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));

    [Fact]
    public void ReadObject_KeepsStoredMembers_AndFillsMissingOnesWithTheModelsDefaults()
    {
        // Three members are stored; the empty USB_MODEL checks that a stored empty string is kept
        // rather than replaced by the default.
        var model = Read<C1_30ModelConfig>("{\"DEFAULT_MAX_WIDTH\":999,\"FEATURE_USE_WINUSB\":false,\"USB_MODEL\":\"\"}");

        Assert.Equal(999, model.DEFAULT_MAX_WIDTH);
        Assert.False(model.FEATURE_USE_WINUSB);
        Assert.Equal("", model.USB_MODEL);
        // Members absent from the JSON: C1-30's own values, an installer-only member and a
        // base-class default must all appear.
        Assert.Equal(11500, model.DEFAULT_MAX_LENGTH);        // C1-30's own value
        Assert.Equal(24, model.DEFAULT_PRINTER_USB_PID);
        Assert.Equal(2, model.INSTALLER_NUM_INTERFACES);      // installer-only members too
        Assert.Equal(300, model.DEFAULT_PRINTER_RENDER_XDPI); // base default
    }
}
