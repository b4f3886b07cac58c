/*
 * Static helpers that delete, write and read files, using BinaryFormatter to serialize a whole
 * object graph. Each helper catches any exception, logs a warning, and reports failure as false or
 * null.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class SaveLoad {
	
	public static bool DeleteFile (String filename) {
		
		// File.Delete doesn't throw for a missing file, so that case also returns true.
		try{ File.Delete(filename); return true; }
		catch(Exception e){ Debug.LogWarning("Save.DeleteFile(): Failed to delete file " + filename + " (Reason: " + e.ToString() + ")"); return false; }
	}
	
	public static bool SaveFile (String filename, object obj) {
		
		// FileMode.Create replaces any existing file, and obj must be serializable or the write
		// fails into the catch.
		try{ Stream stream = File.Open(filename, FileMode.Create); BinaryFormatter bf1 = new BinaryFormatter(); bf1.Serialize(stream, obj); stream.Close(); return true; }
		catch(Exception e){ Debug.LogWarning("SaveLoad.SaveFile(): Failed to serialize object to a file " + filename + " (Reason: " + e.ToString() + ")"); return false; }
	}
	
	public static object LoadFile (String filename) {
		
		// A missing file returns null without a warning, so callers can't tell it apart from a
		// failed read.
		try{ object obj = null; if(File.Exists(filename)){ Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read); BinaryFormatter bf2 = new BinaryFormatter(); obj = bf2.Deserialize(stream); stream.Close(); } return obj; }
		catch(Exception e){ Debug.LogWarning("SaveLoad.LoadFile(): Failed to deserialize a file " + filename + " (Reason: " + e.ToString() + ")"); return null; }
		
	}
}
