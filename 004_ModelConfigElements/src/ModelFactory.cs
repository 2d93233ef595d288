/*
 * Maps model names to ModelConfig subclasses by naming convention: "C1-30" becomes the type
 * ModelConfigElements.C1_30ModelConfig, created through its parameterless constructor, and the
 * reverse mapping lists every concrete subclass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ModelConfigElements;

public static class ModelFactory
{
    #region Public Methods
    public static Type GetModelType(string modelName)
    {
        var classNameModelName = modelName.Replace('-', '_');

        // Type.GetType with no assembly name searches only the calling assembly and the core
        // library; an unknown name yields null, and GetModel then throws.
        return Type.GetType(string.Format(CultureInfo.InvariantCulture, "ModelConfigElements.{0}ModelConfig", classNameModelName))!;
    }

    public static ModelConfig GetModel(string modelName)
    {
        var modelConfigType = GetModelType(modelName);

        return (ModelConfig)Activator.CreateInstance(modelConfigType)!;
    }

    public static IEnumerable<(string modelName, ModelConfig model)> GetAllModels()
    {
        var availableModelConfigTypes = Assembly.GetAssembly(typeof(ModelConfig))!.GetTypes()
            .Where(t => t.IsAbstract == false && t.IsSubclassOf(typeof(ModelConfig)) && t.Name != nameof(DefaultModelConfig)).OrderBy(t => t.Name);

        foreach (var modelConfigType in availableModelConfigTypes)
        {
            var modelConfig = (ModelConfig)Activator.CreateInstance(modelConfigType)!;
            // Strips the "ModelConfig" suffix and turns '_' back into '-', e.g. C1_30ModelConfig
            // gives "C1-30"; results come sorted by type name.
            var modelName = modelConfigType.Name.Substring(0, modelConfigType.Name.Length - "ModelConfig".Length).Replace('_', '-');

            yield return (modelName, modelConfig);
        }
    }
    #endregion
}
