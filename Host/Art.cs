// Blank placeholders for the art a scene file would reference: each null art field of the
// components under a GameObject gets a blank AudioSource, clip, particle system, sprite, text, …
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Fill walks every MonoBehaviour under root, inactive ones included, and each class from its
	/// own type up to MonoBehaviour. DeclaredOnly handles every inherited public field once, at the
	/// class that declares it.
	/// </summary>
	public static class Art
	{
		public static void Fill(GameObject root)
		{
			foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
			{
				for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						// Fields marked NonSerialized are left alone, as are fields that already
						// hold a value.
						if (field.IsDefined(typeof(NonSerializedAttribute)) || !IsNull(field.GetValue(behaviour))) continue;
						object blank = Blank(field.FieldType, field.Name, behaviour.gameObject);
						if (blank != null) field.SetValue(behaviour, blank);
					}
				}
			}
		}

		static bool IsNull(object value)
		{
			// A destroyed Unity object is false through its overloaded bool, so it counts as empty
			// too.
			return value == null || (value is UnityEngine.Object o && !o);
		}

		static object Blank(Type type, string name, GameObject owner)
		{
			if (type == typeof(AudioSource)) return owner.AddComponent<AudioSource>();
			// A one-second mono clip: 44100 samples at 44100 Hz.
			if (type == typeof(AudioClip)) return AudioClip.Create(name, 44100, 1, 44100, false);
			if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(32, 32), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 32f);
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(32, 32);
			if (type == typeof(Font)) return new Font();
			if (type == typeof(ParticleSystem) || type == typeof(SpriteRenderer) || type == typeof(GUIText) || type == typeof(GUITexture))
			{
				// Component types go on a new child named after the field, placed at the owner's
				// origin.
				var child = new GameObject(name);
				child.transform.parent = owner.transform;
				child.transform.localPosition = Vector3.zero;
				return child.AddComponent(type);
			}
			// Any other type, strings included, stays null because Fill skips null blanks.
			return null;
		}
	}
}
