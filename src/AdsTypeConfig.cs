using System;

public enum TypeAds
{
    UnityADS
}

/// <summary>
/// Which ad network each platform uses.
/// </summary>
[Serializable]
public class AdsTypeConfig
{
    public TypeAds typeAdsAndroid;
    public TypeAds typeAdsiOS;
}
