/*
 * Serializable holder for this scene's camera and diamonds managers.
 */
using System;
using LorvaTor;

[Serializable]
public class ManagersLocal
{
    public CameraManager Camera;
    public DiamondsManager Diamonds;
}
