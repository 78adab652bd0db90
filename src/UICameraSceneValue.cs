/*
 * Carries a single flag into the camera-scene screen: whether the race it introduces is the
 * tutorial race.
 */
using UnityEngine;
using UISystem;

public class UICameraSceneValue : UIValueBase
{
    public bool isTutorial_ = false;
}
