/*
 * Turns objects into JSON strings, and RestSharp response content back into typed objects, with
 * one Newtonsoft JsonSerializer built from the given settings. Every connector receives it through
 * its constructor, and both directions use the Serializer property.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.IO;
using System.Linq;
using lormevex.TalnoRen.Service.Interfaces;
using RestSharp;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class ZalrivioSerializerForRestSharp : IZalrivioSerializerForRestSharp
  {
    #region Constructor

    public ZalrivioSerializerForRestSharp(JsonSerializerSettings settings)
    {
      // Only these four settings are copied, so others in settings, such as the contract resolver
      // or date format, are not carried over.
      Serializer = new JsonSerializer
      {
        NullValueHandling = settings.NullValueHandling,
        DateTimeZoneHandling = settings.DateTimeZoneHandling,
        TypeNameHandling = settings.TypeNameHandling,
        TypeNameAssemblyFormatHandling = settings.TypeNameAssemblyFormatHandling
      };
      Serializer.Converters.Clear();
      // The Where is evaluated as each converter is added, so a later converter of a type already
      // added is skipped; for example, two StringEnumConverter instances in settings give one.
      foreach (var c in settings.Converters.Where(c => !Serializer.Converters.Select(sc => sc.GetType()).Contains(c.GetType())))
      {
        Serializer.Converters.Add(c);
      }
    }

    #endregion

    #region Properties

    public JsonSerializer Serializer { get; set; }

    #endregion

    #region Methods

    public string Serialize(object obj)
    {
      using (var stringWriter = new StringWriter())
      {
        using (var jsonTextWriter = new JsonTextWriter(stringWriter))
        {
          Serializer.Serialize(jsonTextWriter, obj);
          return stringWriter.ToString();
        }
      }
    }

    /// <summary>
    /// Reads response.Content as the JSON text, and a null Content makes StringReader throw
    /// ArgumentNullException.
    /// </summary>
    public T Deserialize<T>(IRestResponse response)
    {
      using (var stringReader = new StringReader(response.Content))
      {
        using (var jsonTextReader = new JsonTextReader(stringReader))
        {
          return Serializer.Deserialize<T>(jsonTextReader);
        }
      }
    }

    #endregion

    #region Interface Methods

    /// <summary>
    /// Always reports "application/json", and the empty setter ignores any assigned value.
    /// </summary>
    public string ContentType
    {
      get { return "application/json"; }
      set { }
    }

    #endregion
  }
}
