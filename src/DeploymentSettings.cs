/*
 * Serializable set of deployment switches and identifiers; isIPhoneXDevice is hidden from the
 * Unity Inspector, while the other fields are not.
 */
using System;
using UnityEngine;

[Serializable]
public class DeploymentSettings
{
    [HideInInspector]
    public bool isIPhoneXDevice;

    public string fbSync;

    public string levelConfigDocId;

    public string levelConfigCrossDocId;

    public string configURL;

    public bool downloadConfigs;

    public bool enableCheats;

    public bool debug;

    public bool debugWindow;

    public bool buildInfo;

    public bool debugLevelPacks;
}
