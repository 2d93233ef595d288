/*
 * Serializes a ModelConfig to JSON with DataContractJsonSerializer, adds line breaks for
 * readability and writes the result to a file, reporting any failure through the error string.
 */
using System;
using System.Runtime.Serialization.Json;

namespace ModelConfigElements
{
    public class HumanFriendlyWriter
    {
        public HumanFriendlyWriter() { }

        public static bool WriteToFile(ModelConfig modelConfig, string filePath, out string error)
        {
            error = "";
            try
            {
                // Serialize the ModelConfig object to JSON
                var stream = new System.IO.MemoryStream();
                var serializer = new DataContractJsonSerializer(modelConfig.GetType());
                serializer.WriteObject(stream, modelConfig);
                // The serializer leaves the stream at its end, so it is rewound before the reader
                // copies the JSON out.
                stream.Position = 0;
                var reader = new System.IO.StreamReader(stream);
                var jsonString = reader.ReadToEnd();

                // Format the JSON string for readability
                jsonString = jsonString.Replace(",", "," + Environment.NewLine + "\t");
                jsonString = jsonString.Replace("{", "{" + Environment.NewLine + "\t");
                jsonString = jsonString.Replace("}", Environment.NewLine + "}");

                // Write the JSON string to the specified file path
                using var writer = new System.IO.StreamWriter(filePath, false);
                writer.Write(jsonString);
                writer.Flush();
                writer.Close();

                return true;
            }
            catch (Exception ex)
            {
                error = "Error creating model configuration file: " + ex.Message;
                return false;
            }
        }
    }
}
