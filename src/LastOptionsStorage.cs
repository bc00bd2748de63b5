using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Keeps the last options of a kind, T, in an XML file of its own in the program's application data.
/// </summary>
internal sealed class LastOptionsStorage<T>
{
    private static string storageExtension = "xml";
    private static string storageFile = typeof(T).Name;

    #region Methods

    /// <summary>
    /// Reads the options saved last; null when none were saved.
    /// </summary>
    public static T Load()
    {
        string path = StoragePath();

        if (!File.Exists(path))
        {
            return default(T);
        }

        using (FileStream stream = File.OpenRead(path))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }

    public static void Save(T options)
    {
        string path = StoragePath();
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        using (FileStream stream = File.Create(path))
        {
            new XmlSerializer(typeof(T)).Serialize(stream, options);
        }
    }

    private static string StoragePath()
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductConstants.ProductName);
        return Path.Combine(folder, storageFile + "." + storageExtension);
    }
    #endregion
}
