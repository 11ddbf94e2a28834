/*
 * Holds the building data of the locations and ties it to scene objects once location bundles are
 * loaded. ReadConfig fills two maps from XML, one keyed by building name and one by save id.
 * LoadLocationAssets pauses the cutscene action manager and starts the bundle load. Its callback
 * applies stored progress, links each Building to its scene object, registers containers with
 * their interior icons, refreshes scene variants and initialises shadows before telling the scene
 * module. UnloadAssets empties every map and the variant cache, so the config must be read again
 * before buildings can be found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class LocationController
{
	public const string CONFIG_PATH = "buildings";

	private LocationBundlesController _bundlesController;

	private SceneVariantComponent[] _variants;

	private Dictionary<string, Building> _buildings;

	private Dictionary<string, BuildingContainer> _buildingContainers;

	private Dictionary<string, LocationShadows> _locationShadows;

	private Dictionary<int, Building> _buildingsMapper;

	public LocationController()
	{
		this._buildings = new Dictionary<string, Building>();
		this._buildingContainers = new Dictionary<string, BuildingContainer>();
		this._locationShadows = new Dictionary<string, LocationShadows>();
		this._buildingsMapper = new Dictionary<int, Building>();
		this._bundlesController = new LocationBundlesController();
		return;
	}

	public bool IsApplied
	{
		get;
		set;
	}

	public Dictionary<string, Building> GetBuildings()
	{
		return this._buildings;
	}

	public Building GetBuildingByName(string nameId)
	{
		if (this._buildings.ContainsKey(nameId))
		{
			return this._buildings[nameId];
		}
		return null;
	}

	public Building GetBuildingBySaveID(int sid)
	{
		Building building;
		if (this._buildingsMapper.TryGetValue(sid, out building))
		{
			return building;
		}
		return null;
	}

	public BuildingContainer GetBuildingContainer(string buildingName)
	{
		if (this._buildingContainers.ContainsKey(buildingName))
		{
			return this._buildingContainers[buildingName];
		}
		return null;
	}

	public Dictionary<string, BuildingContainer> GetBuildingContainers()
	{
		return this._buildingContainers;
	}

	/// <summary>
	/// Saves all progress even when no building has that name.
	/// </summary>
	public void ProgressBuilding(string buildingName, string skinName)
	{
		Building building;
		building = this.GetBuildingByName(buildingName);
		if ((building != null))
		{
			building.StepProgress(skinName);
		}
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SaveAll(false);
		return;
	}

	/// <summary>
	/// Registers the first container found for each name and adds an interior icon for it. Later
	/// containers with an already registered name are skipped, so calling this again adds no
	/// duplicate icons.
	/// </summary>
	public void InitBuildingContainers()
	{
		BuildingContainer[] containers;
		UIBuildingIconsContainer uIBuildingIconsContainer;
		containers = UnityEngine.Object.FindObjectsOfType<BuildingContainer>();
		uIBuildingIconsContainer = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").iconsContainer;
		foreach (BuildingContainer current in containers)
		{
			if (!this._buildingContainers.ContainsKey(current.Name))
			{
				this._buildingContainers.Add(current.Name, current);
				uIBuildingIconsContainer.AddInteriorIcon(current);
			}
		}
		return;
	}

	/// <summary>
	/// Expects a scene object named Locations that carries a BuildingGameObjectsContainer. Entries
	/// whose buildingName matches no building from the config are ignored.
	/// </summary>
	public void LinkBuildings()
	{
		BuildingGameObject[] list;
		Building building;
		list = GameObject.Find("Locations").GetComponent<BuildingGameObjectsContainer>().list;
		foreach (BuildingGameObject current in list)
		{
			if (this._buildings.ContainsKey(current.buildingName))
			{
				building = this._buildings[current.buildingName];
				building.SetGameObject(current);
			}
		}
		this.InitBuildingContainers();
		return;
	}

	/// <summary>
	/// IsApplied is set before linking begins.
	/// </summary>
	public void ApplyLocationsProgress()
	{
		this.IsApplied = true;
		this.LinkBuildings();
		this.UpdateVariants();
		return;
	}

	public void UnloadAssets()
	{
		this._buildings.Clear();
		this._buildingContainers.Clear();
		this._buildingsMapper.Clear();
		this._locationShadows.Clear();
		this._variants = null;
		this._bundlesController.UnloadAssetsFromScene();
		return;
	}

	public void LoadLocationAssets(Action onStartLoad)
	{
		if (ResourceManager.GetGeneralSettings().DebugMode)
		{
			Debug.LogWarning("Start load location bundles");
		}
		// The start and end analytics events are sent only while
		// GameController.isSceneOpenedAfterLoading is false.
		if (!GameController.isSceneOpenedAfterLoading)
		{
			GameServer.Instance.SendAnalyticIEvent("bundlesStart");
		}
		MonoSingleton<Assets.Scripts.Cutscene.ActionManager>.Instance.Pause(true);
		this._bundlesController.LoadAssetsToScene(onStartLoad, new Action<bool>(this.OnAssetsLoad));
		return;
	}

	public IEnumerable<LoadedBundle> GetLoadedBundlesByLocationIndex()
	{
		return this._bundlesController.GetLoadedBundlesByLocationIndex();
	}

	/// <summary>
	/// The component search runs only while the cache is null. OnAssetsLoad and UnloadAssets reset
	/// the cache, so variants in a newly loaded scene are found.
	/// </summary>
	public void UpdateVariants()
	{
		if ((this._variants == null))
		{
			this._variants = UnityEngine.Object.FindObjectsOfType<SceneVariantComponent>();
		}
		for (int i = 0; i < this._variants.Length; i++)
		{
			this._variants[i].UpdateSceneVariant();
		}
		return;
	}

	private void OnAssetsLoad(bool value)
	{
		if (ResourceManager.GetGeneralSettings().DebugMode)
		{
			Debug.LogWarningFormat("Location bundles loaded (result: {0})", new object[]
			{
				value
			});
		}
		if (!GameController.isSceneOpenedAfterLoading)
		{
			GameServer.Instance.SendAnalyticIEvent("bundlesEnd");
		}
		// Stored location progress is applied before buildings are linked. The variant cache is
		// dropped so the search runs over the scene as it stands after loading.
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.ApplyLocationProgress();
		this._variants = null;
		this.ApplyLocationsProgress();
		if ((this._locationShadows != null) && (this._locationShadows.Count > 0))
		{
			foreach (KeyValuePair<string, LocationShadows> pair in this._locationShadows)
			{
				pair.Value.Init();
			}
		}
		GameManager.SceneModule.OnLocationAssetsLoaded();
		return;
	}

	/// <summary>
	/// Returns false only for a missing asset. For each building element, the name and sid
	/// attributes are read, and a missing sid converts to 0. The first element with a name creates
	/// the Building and registers it in both maps; later elements with that name are read into the
	/// same Building. Save ids must differ across names, because Add on the id map throws for a key
	/// already present.
	/// </summary>
	public bool ReadConfig(TextAsset asset)
	{
		MemoryStream memoryStream;
		XmlReader xmlReader;
		string buildingName;
		int saveId;
		Building building;
		if ((asset == null))
		{
			Debug.Log("Problem loading Location XML");
			return false;
		}
		memoryStream = new MemoryStream(asset.bytes);
		xmlReader = XmlReader.Create(memoryStream);
		xmlReader.MoveToContent();
		while (xmlReader.ReadToFollowing("building"))
		{
			if ((xmlReader.NodeType != XmlNodeType.Element))
			{
				continue;
			}
			buildingName = xmlReader.GetAttribute("name");
			saveId = Convert.ToInt32(xmlReader.GetAttribute("sid"));
			if (!this._buildings.ContainsKey(buildingName))
			{
				building = new Building();
				building.buildingName = buildingName;
				building.saveId = saveId;
				this._buildings.Add(buildingName, building);
				this._buildingsMapper.Add(saveId, building);
			}
			// ReadSubtree limits the Building to this element and its children, and the outer loop
			// carries on after it.
			this._buildings[buildingName].ReadXml(xmlReader.ReadSubtree());
		}
		return true;
	}

	/// <summary>
	/// A later shadow with the same location name replaces the earlier one.
	/// </summary>
	public void AddLocationShadow(LocationShadows location)
	{
		if (!this._locationShadows.ContainsKey(location.locationName))
		{
			this._locationShadows.Add(location.locationName, location);
		}
		else
		{
			this._locationShadows[location.locationName] = location;
		}
		return;
	}

	/// <summary>
	/// True starts ChangeSpritesColorInTime and false starts RestoreToWhiteInTime. A name with no
	/// registered shadow is ignored.
	/// </summary>
	public void ChangeLocationShadow(string locationName, bool side)
	{
		if (this._locationShadows.ContainsKey(locationName))
		{
			if (side)
			{
				this._locationShadows[locationName].ChangeSpritesColorInTime();
			}
			else
			{
				this._locationShadows[locationName].RestoreToWhiteInTime();
			}
		}
		return;
	}

	public struct LoadedBundle
	{
		public string bundleName;

		public BundleLoadInfo.BundleType bundleType;
	}
}
