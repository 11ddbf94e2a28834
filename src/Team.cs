using System;
using System.Collections.Generic;

/// <summary>
/// The player's team as the game server sends it.
/// </summary>
[Serializable]
public class Team
{
    [Serializable]
    public class Member
    {
        public int Id;
    }

    public List<Member> MemberItems = new List<Member>();

    public int MembersCount
    {
        get { return MemberItems.Count; }
    }
}
