/// <summary>
/// Numbers three projectile modes from 1 to 3 in the order listed.
/// </summary>
[System.Serializable]
public enum RhinoCatSpikeProjectileMode {    DirectHoming = 1,
    RotateHoming,
    HardAngle,
};
