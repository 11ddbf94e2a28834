using System;

namespace Assets.Scripts.Cutscene
{
    /// <summary>
    /// The group a node (an event part or condition) is listed under in the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NodeGroupAttribute : Attribute
    {
        public readonly string Group;

        public NodeGroupAttribute(string group)
        {
            Group = group;
        }
    }
}
