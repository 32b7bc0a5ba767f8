/*
 * Builds the menu scene under an inactive root and shares one click AudioSource between the
 * panel's DisableThisObject and the RewardedVideoManager. It then switches the root on, so their
 * Awake and OnEnable see those fields set. It reuses Level's static Make and Sound helpers.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

// The menu's scene, wired as in the inspector; the level is scene 1.
public class Menu
{
    public readonly GameObject root = new GameObject("Menu");
    public readonly GameObject plane, panel;
    public readonly AudioSource click;
    public readonly RewardedVideoManager videos;

    public Menu()
    {
        root.SetActive(false);
        click = Level.Sound(Level.Make("Button click", root), "click", 0.2f);
        plane = Level.Make("Menu plane", root);
        plane.AddComponent<AutoMoveAndRotate>();
        plane.AddComponent<Rotate>();
        panel = Level.Make("Panel", root);
        panel.AddComponent<DisableThisObject>().button = click;
        videos = Level.Make("Rewarded video", root).AddComponent<RewardedVideoManager>();
        videos.buttonClick = click;
        root.SetActive(true);
    }
}
