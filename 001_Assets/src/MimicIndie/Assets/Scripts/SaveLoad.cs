/*
 * Writes any serializable object to a file with BinaryFormatter, reads one back, and deletes
 * files. Every failure becomes a logged warning and a false or null result rather than an
 * exception. LoadFile attaches the nested binder, so each type named in the stream is resolved and
 * checked before it is created. SaveFile does no such check.
 */
using System;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class SaveLoad
{

  /// <summary>
  /// Returns true whenever File.Delete does not throw, and that includes a path with no file. An
  /// invalid path or a locked file gives false.
  /// </summary>
  public static bool DeleteFile(string filename)
  {
    try
    {
      File.Delete(filename);
      return true;
    }
    catch (Exception e)
    {
      Debug.LogWarning("Save.DeleteFile(): Failed to delete file "+filename+" (Reason: "+e.ToString()+")");
      return false;
    }
  }

  public static bool SaveFile(string filename, System.Object obj)
  {
    try
    {
      Stream stream = File.Open(filename, FileMode.OpenOrCreate);
      BinaryFormatter binaryFormatter = new BinaryFormatter();
      binaryFormatter.Serialize(stream, obj);
      stream.Close();
      return true;
    }
    catch (Exception e)
    {
      Debug.LogWarning("SaveLoad.SaveFile(): Failed to serialize object to a file "+filename+" (Reason: "+e.ToString()+")");
      return false;
    }
  }

  /// <summary>
  /// Returns null both when no file exists and when reading fails, so callers cannot tell the two
  /// apart. A stream that names a type the binder rejects also ends here as null.
  /// </summary>
  public static System.Object LoadFile(string filename)
  {
    try
    {
      System.Object obj = null;
      if (File.Exists(filename))
      {
        Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Binder = new SaveGameBinder();
        obj = binaryFormatter.Deserialize(stream);
        stream.Close();
      }
      return obj;
    }
    catch (Exception e)
    {
      Debug.LogWarning("SaveLoad.LoadFile(): Failed to deserialize a file "+filename+" (Reason: "+e.ToString()+")");
      return null;
    }
  }

  //only lets the game's own save types, simple values and generic collections of them be read back.
  private sealed class SaveGameBinder : SerializationBinder
  {
    public override Type BindToType(string assemblyName, string typeName)
    {
      Type type = Type.GetType(typeName + ", " + assemblyName);
      if (type == null)
      {
        // If the assembly-qualified name does not resolve, the bare type name is looked up in the
        // game's own assembly instead.
        type = typeof(SaveLoad).Assembly.GetType(typeName);
      }
      if (!IsAllowed(type))
      {
        throw new SerializationException("Type not allowed in a saved game: " + typeName);
      }
      return type;
    }

    private static bool IsAllowed(Type type)
    {
      if (type == null)
      {
        return false;
      }
      if (type.IsArray)
      {
        return IsAllowed(type.GetElementType());
      }
      if (type.IsGenericType)
      {
        foreach (Type argument in type.GetGenericArguments())
        {
          if (!IsAllowed(argument))
          {
            return false;
          }
        }
        // Arguments are checked before the open definition. For Dictionary<string,int[]>, string
        // passes, int[] passes through its int element, and Dictionary<,> must then pass the
        // checks below.
        type = type.GetGenericTypeDefinition();
      }
      if (type.Assembly == typeof(SaveLoad).Assembly)
      {
        return true;
      }
      if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
      {
        return true;
      }
      return type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic";
    }
  }

}
