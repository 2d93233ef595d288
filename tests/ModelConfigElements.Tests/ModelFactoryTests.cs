/*
 * Checks that ModelFactory maps a model name to its config class and back, and that GetAllModels
 * lists every model except Default, in a fixed name order.
 */
using System.Linq;
using ModelConfigElements;
using Xunit;

namespace ModelConfigElements.Tests;

public class ModelFactoryTests
{
    [Fact]
    public void GetModel_FindsTheClassByName_AndGetAllModelsGivesTheNameBack()
    {
        var model = ModelFactory.GetModel("C1-30");

        Assert.IsType<C1_30ModelConfig>(model);
        Assert.Equal("C1-30", model.DEFAULT_PRINTER_MODEL);
        // GetAllModels gives pairs of a name and a model instance, and this name must belong to an
        // instance of the same class that GetModel returns.
        Assert.Contains(ModelFactory.GetAllModels(), m => m.modelName == "C1-30" && m.model is C1_30ModelConfig);
        Assert.IsType<DefaultModelConfig>(ModelFactory.GetModel("Default"));
    }

    [Fact]
    public void GetAllModels_LeavesOutDefault_InNameOrder()
    {
        var names = ModelFactory.GetAllModels().Select(m => m.modelName).ToList();

        Assert.DoesNotContain("Default", names);
        Assert.DoesNotContain(ModelFactory.GetAllModels(), m => m.model is DefaultModelConfig);
        // The order must match the names sorted as if each hyphen were an underscore.
        Assert.Equal(names.OrderBy(n => n!.Replace('-', '_')), names);
        // The first and last names pin the two ends of that order.
        Assert.Equal("A5500", names.First());
        Assert.Equal("S3700", names.Last());
    }
}
