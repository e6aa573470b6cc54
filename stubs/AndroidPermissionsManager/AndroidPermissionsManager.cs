// Stand-in for the AndroidPermissionsManager plugin (Android runtime permissions): no permission is granted here; a
// request prints a line and answers denied.
using System;
using UnityEngine;

public static class AndroidPermissionsManager
{
    public static bool IsPermissionGranted(string permissionName) { return false; }

    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string name in permissionNames)
        {
            Debug.Log("[AndroidPermissions] request " + name + ": denied");
            callback.OnPermissionDenied(name);
        }
    }
}

public class AndroidPermissionCallback
{
    readonly Action<string> granted, denied;

    public AndroidPermissionCallback(Action<string> onGrantedCallback, Action<string> onDeniedCallback)
    {
        granted = onGrantedCallback; denied = onDeniedCallback;
    }

    internal void OnPermissionDenied(string permissionName) { if (denied != null) denied(permissionName); }
}
