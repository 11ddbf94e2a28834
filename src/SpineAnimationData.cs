/*
 * Inspector-editable pair of Spine animation names, one to start and one to idle.
 */
using System;
using Spine.Unity;
using UnityEngine;

[Serializable]
public struct SpineAnimationData {
    [SpineAnimation]
    [SerializeField]
    public string StartAnimName;
    [SpineAnimation]
    [SerializeField]
    public string IdleAnimName;
}
