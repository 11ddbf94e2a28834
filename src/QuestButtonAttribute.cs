/*
 * An empty PropertyAttribute subclass that serves only as a tag on fields.
 */
using UnityEngine;

public class QuestButtonAttribute : PropertyAttribute { }
