// The building blocks of the scene builders: plain GameObjects with the game's components, and the prefabs
// a scene references, kept as inactive GameObjects under one inactive "Prefabs" holder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Kit
	{
		// Layers and tags the game's code names: blocks are found with layer mask 1 (Default), interaction
		// triggers with mask 1 << 23, the hero is put on layer 13 (22 while a room is made).
		public const int DefaultLayer = 0;
		public const int HeroLayer = 13;
		public const int InteractionLayer = 23;

		public static GameObject Go(string name, Transform parent = null, string tag = null, float x = 0, float y = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, 0);
			if (tag != null) go.tag = tag;
			return go;
		}

		// A new root, inactive while it is filled in: activating it is what awakes its components.
		public static GameObject Root(string name, string tag = null)
		{
			var go = Go(name, null, tag);
			go.SetActive(false);
			return go;
		}

		public static T Child<T>(Transform parent, string name, float x = 0, float y = 0) where T : Component
		{
			return Go(name, parent, null, x, y).AddComponent<T>();
		}

		// A GUIText at a viewport position (GUIText objects are placed in 0..1 screen space).
		public static GUIText Text(Transform parent, string name, float x, float y, string text = "")
		{
			var t = Child<GUIText>(parent, name, x, y);
			t.text = text;
			return t;
		}

		public static GUITexture Texture(Transform parent, string name, float x, float y)
		{
			var t = Child<GUITexture>(parent, name, x, y);
			t.texture = new Texture2D(32, 32);
			return t;
		}

		public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
		{
			var box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
			return box;
		}

		public static CircleCollider2D Circle(GameObject go, float radius, bool trigger = false)
		{
			var circle = go.AddComponent<CircleCollider2D>();
			circle.radius = radius;
			circle.isTrigger = trigger;
			return circle;
		}

		public static SpriteRenderer Sprite(GameObject go, int sortingOrder = 0)
		{
			var sr = go.AddComponent<SpriteRenderer>();
			sr.sprite = UnityEngine.Sprite.Create(new Texture2D(32, 32), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 32f);
			sr.sortingOrder = sortingOrder;
			return sr;
		}

		public static Color Rgb(int r, int g, int b, float a = 1f)
		{
			return new Color(r / 255f, g / 255f, b / 255f, a);
		}
	}

	// The prefabs of a scene: built once per scene load under an inactive holder (so they never awake),
	// instantiated by the game's code.
	public class Prefabs
	{
		public readonly GameObject Holder;

		public Prefabs()
		{
			Holder = Kit.Root("Prefabs");
		}

		public GameObject Make(string name, string tag = null, int layer = Kit.DefaultLayer)
		{
			var go = Kit.Go(name, Holder.transform, tag);
			go.layer = layer;
			return go;
		}

		public T Make<T>(string name, string tag = null, int layer = Kit.DefaultLayer) where T : Component
		{
			return Make(name, tag, layer).AddComponent<T>();
		}
	}
}
