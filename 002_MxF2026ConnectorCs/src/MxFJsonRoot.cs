/*
 * Reads a JSON reply whose payload sits under result or output, beside version, status, error and
 * time. If parsing fails, or yields neither error nor output, Deserialize re-reads the whole text
 * as a bare payload.
 */
using System.Dynamic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms.VisualStyles;

namespace Brinofen {
  public class MxFJsonRoot<TDataType> {
    public class Error {
      public int id { get; set; }
      public string message { get; set; }
      public Details details { get; set; }
      public class Details {
        public string code { get; set; }
        public string message { get; set; }
      }
      /// <summary>
      /// Prefers the detailed message, and falls back to the top-level one when details or its
      /// message is null.
      /// </summary>
      public string GetMessage() { return details?.message ?? message; }
    }

    public TDataType result { get; set; }
    public TDataType output { get; set; }
    public string version { get; set; }
    public int status { get; set; }
    public Error error { get; set; }
    public double time { get; set; }

    public static T Deserialize<T>(string jsonString) where T: MxFJsonRoot<TDataType>, new() {
      T rResultRoot = null;
      try {
        rResultRoot = JsonSerializer.Deserialize<T>(jsonString);
        if(rResultRoot.result != null)
          rResultRoot.output = rResultRoot.result;
      }
      catch {
      }
      finally {
        if(rResultRoot == null || ((rResultRoot.error == null) && (rResultRoot.output == null))) {
          rResultRoot = new T();
          rResultRoot.output = JsonSerializer.Deserialize<TDataType>(jsonString);
        }
      }
      return rResultRoot;
    }
  }
}
