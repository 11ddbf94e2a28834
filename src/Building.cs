using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

/// <summary>
/// A garden building read from the location config: its state, its skins and the scene object
/// that shows them. Its saves group buildings by state.
/// </summary>
public class Building
{
    /// <summary>
    /// Built and Customizeable are the saved states (their values are written to the save);
    /// NotBuilt is the config default of a building still to be built.
    /// </summary>
    public enum State
    {
        Built,
        Customizeable,
        NotBuilt
    }

    public string buildingName;

    public int saveId;

    public State CurrentState { get; private set; }

    /// <summary>
    /// Name of the skin shown; null while the building has none.
    /// </summary>
    public string CurrentSkin { get; private set; }

    public Dictionary<string, BuildingSkinOption> SkinOptions { get; } = new Dictionary<string, BuildingSkinOption>();

    /// <summary>
    /// The scene object linked by LocationController; null until the location assets are loaded.
    /// </summary>
    public BuildingGameObject Object { get; private set; }

    /// <summary>
    /// Reads &lt;building state="NotBuilt" skin="name"&gt; with &lt;skin name="..." purchased="true"/&gt;
    /// children. Skins are indexed in reading order; a skin read again keeps its first index.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        reader.MoveToContent();
        string state = reader.GetAttribute("state");
        CurrentState = string.IsNullOrEmpty(state) ? State.NotBuilt : (State)System.Enum.Parse(typeof(State), state);
        CurrentSkin = reader.GetAttribute("skin") ?? CurrentSkin;
        while (reader.ReadToFollowing("skin"))
        {
            string name = reader.GetAttribute("name");
            if (!SkinOptions.ContainsKey(name))
            {
                SkinOptions.Add(name, new BuildingSkinOption { Name = name, Index = SkinOptions.Count, Purchased = reader.GetAttribute("purchased") == "true" });
            }
        }
        if (CurrentSkin == null && SkinOptions.Count > 0)
        {
            CurrentSkin = SkinOptions.Keys.First();
        }
    }

    public void SetInitialState(State state)
    {
        CurrentState = state;
        UpdateView();
    }

    /// <summary>
    /// An index that matches no skin leaves the current skin.
    /// </summary>
    public void SetInitialSkin(int index)
    {
        BuildingSkinOption option = SkinOptions.Values.FirstOrDefault(x => x.Index == index);
        if (option != null)
        {
            CurrentSkin = option.Name;
        }
        UpdateView();
    }

    public BuildingSkinOption GetCurrentBuildingSkin()
    {
        BuildingSkinOption option;
        return CurrentSkin != null && SkinOptions.TryGetValue(CurrentSkin, out option) ? option : null;
    }

    /// <summary>
    /// One step along NotBuilt, Built, Customizeable (the last stays). A known skin name becomes the
    /// shown skin and counts as bought; an unknown one keeps the current skin.
    /// </summary>
    public void StepProgress(string skinName)
    {
        CurrentState = CurrentState == State.NotBuilt ? State.Built : State.Customizeable;
        BuildingSkinOption option;
        if (skinName != null && SkinOptions.TryGetValue(skinName, out option))
        {
            option.Purchased = true;
            CurrentSkin = skinName;
        }
        UpdateView();
    }

    /// <summary>
    /// Back to the choice of a customization: the state is Customizeable and the skin shown the first
    /// bought one (none when none is bought).
    /// </summary>
    public void MakeCustomizeable()
    {
        CurrentState = State.Customizeable;
        BuildingSkinOption bought = SkinOptions.Values.FirstOrDefault(x => x.Purchased);
        CurrentSkin = bought == null ? null : bought.Name;
        UpdateView();
    }

    public void SetGameObject(BuildingGameObject buildingObject)
    {
        Object = buildingObject;
        UpdateView();
    }

    /// <summary>
    /// Shows the skin object named after the current skin once the building is built; hides the others.
    /// </summary>
    private void UpdateView()
    {
        if (Object == null)
        {
            return;
        }
        foreach (GameObject skin in Object.buildingSkins)
        {
            if (skin != null)
            {
                skin.SetActive(CurrentState != State.NotBuilt && skin.name == CurrentSkin);
            }
        }
    }
}
