/*
 * Hat save data; adds nothing to SavedShield's fields.
 */
using System;

[Serializable]
public class SavedHat : SavedShield {}
