/*
 * Builds and owns the match-3 playing field as a reusable asset. GetNewMatch3Field runs
 * PrepareField first, which resets the static ChipSet, registers task-logic handlers and refreshes
 * content. It then creates the field GameObject, lays out slots and borders, places chips and
 * elements, links portals, animal roads and transporters, and sets up gravity. The result is
 * cached in _m3Field and returned unchanged until DestroyField clears it. GetNewMatch3FieldFromFD
 * builds an extra field from raw field data without touching the cached one or the registered
 * handlers. The remaining public helpers create individual elements, substrates and borders, and
 * toggle gravity, visibility and particles on an existing field.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Match3Engine.Core;
using Match3Engine.Features;
using Match3Engine.DCS;
using UnityEngine;
using Random = System.Random;

namespace Match3Engine
{
    [CreateAssetMenu(fileName = "FieldManager", menuName = "Match3/FieldManager")]
    public class FieldManager : ScriptableObject
    {
        /// <summary>
        /// Field returned by GetNewMatch3Field and destroyed by DestroyField; it is kept out of the
        /// asset's serialized data, so it never outlives a play session inside the asset.
        /// </summary>
        [NonSerialized] private Match3Field _m3Field;

        [SerializeField] private FieldCamera _fieldCameraPrefab;

        [SerializeField] private GravitySettings _gravitySettings;

        /// <summary>
        /// Handlers currently registered with EventManager for the loaded level; SetTaskLogics
        /// refills the list and ClearTaskLogics unregisters and empties it.
        /// </summary>
        private List<IMatch3TaskLogicHandler> _taskLogics = new List<IMatch3TaskLogicHandler>();

        /// <summary>
        /// World-space distance between neighbouring slot centres, used by GenerateSlots to place
        /// slots around the field's origin.
        /// </summary>
        public float slotDistance = 0.855f;

        public Match3Field Match3Field
        {
            get { return _m3Field; }
        }

        public GravitySettings GravitySettings
        {
            get { return _gravitySettings; }
        }

        /// <summary>
        /// Instantiates the camera prefab only when no FieldCamera exists yet, so repeated calls
        /// reuse the same camera.
        /// </summary>
        public FieldCamera GetFieldCameraInstance()
        {
            if (!FieldCamera.HasInstance)
            {
                Instantiate(_fieldCameraPrefab);
            }

            return FieldCamera.Instance;
        }

        /// <summary>
        /// While a field is cached, the level data is ignored and the old field is returned, so
        /// callers that need a new level must call DestroyField first.
        /// </summary>
        public Match3Field GetNewMatch3Field(LevelDataSO ld)
        {
            if (_m3Field != null)
            {
                return _m3Field;
            }
            // PrepareField must run before generation because GenerateFieldElements picks random
            // berries from the ChipSet probabilities it fills.
            PrepareField(ld);
            _m3Field = CreateMatch3Field(ld.fieldData);
            GenerateField(ld.fieldData, _m3Field);
            return _m3Field;
        }

        /// <summary>
        /// Builds a standalone field from fd and returns it without caching it, so DestroyField and
        /// the other members that use _m3Field do not see it; the caller owns its lifetime.
        /// </summary>
        public Match3Field GetNewMatch3FieldFromFD(Match3Level.FieldDataSO fd)
        {
            // Copies of the current chip probabilities, taken so the active level's random chip
            // pool can be restored after this build.
            var saveFruitsProb = new List<ChipSet.Probability>(ChipSet.chipsProbability);
            var saveLevelFruitsProb = new List<ChipSet.Probability>(ChipSet.levelsProbability);

            ChipSet.chipsProbability.Clear();
            ChipSet.levelsProbability.Clear();
            SetFruitsProbability(fd);

            // The cached field is swapped out only for the duration of generation and then put
            // back.
            Match3Field SaveM3field = _m3Field;
            _m3Field = CreateMatch3Field(fd);
            GenerateField(fd, _m3Field);
            Match3Field m3Field = _m3Field;
            _m3Field = SaveM3field;

            // The saved copies replace the lists that were filled from fd, leaving ChipSet as it
            // was before the call.
            ChipSet.chipsProbability = saveFruitsProb;
            ChipSet.levelsProbability = saveLevelFruitsProb;
            return m3Field;
        }
        
        /// <summary>
        /// ChipSet is cleared first so probabilities from the previous level do not accumulate.
        /// AnalizeLevelComplexity runs before SetFruitsProbability, so the fruit chances it
        /// processes on the field data are in place when they are read.
        /// </summary>
        private void PrepareField(LevelDataSO ld)
        {
            ChipSet.Clear();
            AnalizeLevelComplexity(ld);
            SetTaskLogics(ld.fieldData);
            SetFruitsProbability(ld.fieldData);
            GameManager.Match3Module.ContentManager.UpdateContent(LevelLoadController.Match3Type);
        }

        /// <summary>
        /// Replaces the registered handlers with a fresh set: a LevelFinishHandler plus every
        /// special-event part that is enabled, available and FUE-completed. Each event part
        /// receives the field data before registration.
        /// </summary>
        private void SetTaskLogics(Match3Level.FieldDataSO fd)
        {
            if (_taskLogics != null)
            {
                ClearTaskLogics();
            }
            _taskLogics.Add(new LevelFinishHandler());
            List<Match3TaskLogicEventPart> events = MonoSingleton<GameController>.Instance.SpecialEvents
                .GetParts<Match3TaskLogicEventPart>(x => x.IsEnabled() && x.EventItem.IsAvailable() && x.EventItem.IsFueCompleted());
            for (int i = 0; i < events.Count; i++)
            {
                Match3TaskLogicEventPart item = events[i];
                _taskLogics.Add(item);
                item.PrepareField(fd);
            }
            // Sorting fixes the order in which the handlers are handed to EventManager.
            _taskLogics.Sort();
            EventManager.Instance.AddHandlers(_taskLogics);
        }
        
        public void ClearTaskLogics()
        {
            EventManager.Instance.RemoveHandlers(_taskLogics);
            _taskLogics.Clear();
        }

        /// <summary>
        /// A new GameObject named "Field" is created on each call; Init sizes the grid to the field
        /// data's width and height.
        /// </summary>
        private Match3Field CreateMatch3Field(Match3Level.FieldDataSO fd)
        {
            Match3Field m3Field = new GameObject("Field").AddComponent<Match3Field>();
            m3Field.Init(fd.width, fd.height);
            return m3Field;
        }

        /// <summary>
        /// Slots must exist before elements, because element generation looks slots up by
        /// coordinate.
        /// </summary>
        private void GenerateField(Match3Level.FieldDataSO fd, Match3Field m3Field)
        {
            GenerateSlots(fd, m3Field);
            GenerateFieldElements(fd, m3Field);
        }

        public void DestroyField()
        {
            if (_m3Field != null)
            {
                Destroy(_m3Field.gameObject);
                _m3Field = null;
            }
        }

        /// <summary>
        /// Requires a generated field; it relays the flag to the GravityFeature of every chip in
        /// allChips.
        /// </summary>
        public void ActivateChipsGravity(bool status)
        {
            List<Chip> chips = _m3Field.allChips;
            for (int i = 0; i < chips.Count; i++)
            {
                chips[i].MakeAction<Match3Engine.Features.GravityFeature>(x => x.ActivateGravity(status));
            }
        }

        // активация/деактивация игрового поля
        public void EnableField(bool status)
        {
            if (_m3Field != null)
            {
                _m3Field.gameObject.SetActive(status);
            }
        }

        /// <summary>
        /// Walks the grid column by column, x outer and y inner, and consumes fd.slots sequentially
        /// by id. A slot is created only when the next record's coordinates match the current cell,
        /// so records must be sorted by x and then y. Cells without a record are marked -1 in the
        /// chips grid.
        /// </summary>
        private void GenerateSlots(Match3Level.FieldDataSO fd, Match3Field m3Field)
        {
            Slot slotItem;
            Vector3 pos = Vector3.zero;
            Transform m3FieldTr = m3Field.transform;

            int id = 0;
            int x = 0;
            int y = 0;

            ContentManager mngr = GameManager.Match3Module.ContentManager;
            
            SlotData slotData;
            // A single default generator is shared by every slot that has the birth flag but no
            // generator data of its own.
            SlotGeneratorElementData defaultBirth = ScriptableObject.CreateInstance<SlotGeneratorElementData>();

            for (int i = 0; i < m3Field.width; i++)
            {
                for (int j = 0; j < m3Field.height; j++)
                {
                    // Once all slot records are consumed, the rest of the column is skipped and
                    // its cells keep the values Init gave them.
                    if (fd.slots.Length <= id)
                    {
                        break;
                    }

                    slotData = fd.slots[id];
                    x = slotData.x;
                    y = slotData.y;

                    // находим позицию
                    if (x == i && y == j)
                    {
                        // Centres the grid on the field's origin. For example, with width 9 and
                        // slotDistance 0.855, x=0 gives -0.855*(4-0) = -3.42, x=4 gives 0 and x=8
                        // gives 3.42.
                        pos.x = -slotDistance * (0.5f * (m3Field.width - 1) - x);
                        pos.y = -slotDistance * (0.5f * (m3Field.height - 1) - y);

                        slotItem = GetNewSlot(x, y, pos, m3FieldTr);
                        slotItem.Id = id;
                        m3Field.SetSlot(x, y, slotItem);
                        m3Field.allSlots.Add(slotItem);

                        // создаем слот
                        SlotElementData slotLogic = slotData.GetElementData<SlotElementData>();
                        SlotGravity gr = slotItem.GetComponent<SlotGravity>();
                        if (slotLogic != null)
                        {
                            // A gravitySide below 1 falls back to 2 before it is cast to Side.
                            // Element data, when present, takes precedence over the plain slot
                            // value and also supplies the side-blocking flags.
                            slotItem.gravitySide =  (Side)(slotLogic.gravitySide >= 1 ? slotLogic.gravitySide : 2);

                            gr.Initialize(slotItem, slotLogic.blockLeftSideGravity, slotLogic.blockRightSideGravity);
                        }
                        else
                        {
                            slotItem.gravitySide =  (Side)(slotData.gravitySide >= 1 ? slotData.gravitySide : 2);

                            gr.Initialize(slotItem, false, false);
                        }

                        // если есть дата для кормильника, то устанавливаем его
                        SlotGeneratorElementData slotGen = slotData.GetElementData<SlotGeneratorElementData>();
                        if (slotGen != null)
                        {
                            slotGen.GenerateNewElement(slotItem);
                        }
                        // если флажок дефолтных рождений, то генерируем дефолтную личинку
                        else if(slotData.birth)
                        {
                            defaultBirth.GenerateNewElement(slotItem);
                        }

                        // Stores the generation id for this slot; during generation 0 means that
                        // no chip id has been chosen yet.
                        m3Field.chips[x, y] = slotData.GetChipGenerationId();

                        id++;
                    }
                    else
                    {
                        m3Field.chips[i, j] = -1;
                    }
                }
            }

            List<Slot> slots = m3Field.allSlots;
            for (int i = 0; i < slots.Count; i++)
            {
                Slot slot = slots[i];
                // Only slots marked with a birth point get their SlotGenerator wired to the
                // finished field. This happens in this second pass because it needs every slot to
                // be in place.
                if (slot.hasBirthPoint)
                {
                    slot.transform.GetComponent<SlotGenerator>().Initialize(slot, m3Field);
                }

                //create field border for blocked slots
                foreach (KeyValuePair<int, int[]> directionOffset in Utils.DirMap)
                {
                    // A slot gets a border as soon as any neighbour from Utils.DirMap is missing,
                    // and the break limits it to one border per slot. Creation skips auto-refresh
                    // so that the refresh can ask for wall gravity calculation.
                    if (!m3Field.GetSlot(slot.x + directionOffset.Value[0], slot.y + directionOffset.Value[1]))
                    {
                        FieldBorder block = GetNewFieldBorder(slot, m3Field, false);
                        block.RefreshBorders(m3Field, needWallCalculateGravity:true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Places chips and per-slot elements, then converts the chips grid from its one-based
        /// working form, links connected tiles and finalises gravity, in that order.
        /// </summary>
        private void GenerateFieldElements(Match3Level.FieldDataSO fd, Match3Field m3Field)
        {
            List<Slot> slots = m3Field.allSlots;
            int fieldHeight = m3Field.height;
            var rand = Randomizing.RandomProvider.Current.GetRandom(0);

            // размещаем ягоды/элементы/пустоты по полю
            Slot slot;
            SlotData slotData;
            for (int i = 0; i < fd.slots.Length; i++)
            {
                slotData = fd.slots[i];
                slot = m3Field.GetSlot(slotData.x, slotData.y);

                // A random berry is spawned only where no chip is present and no generation id was
                // set; slotData.GenerateElements then adds the configured elements on top.
                if (slot.GetChild<Chip>(false) == null && m3Field.chips[slot.x, slot.y] == 0)
                {
                    GenerateRandomBerry(slot, m3Field, rand);
                }

                slotData.GenerateElements(slot);
            }

            // уменьшаем элемент на единицу
            int[,] chipIds = m3Field.chips;
            int fX = m3Field.width;
            int fY = m3Field.height;

            // Chip ids are one-based during generation so that 0 can mean "unset". The loop shifts
            // every positive id down by one, while -1 markers and zeros stay as they are.
            for (var elX = 0; elX < fX; elX++)
            {
                for (var elY = 0; elY < fY; elY++)
                {
                    if (chipIds[elX, elY] > 0)
                    {
                        --chipIds[elX, elY];
                    }
                }
            }
            // Connections run before gravity checks because gravity setup reads the portal, wall
            // and water state.
            ProcessTileConnections(m3Field);
            ProcessGravityChecking(m3Field);
        }

        /// <summary>
        /// GetNewRandomChipId returns a one-based id. For example, a result of 3 gives chpNum 2,
        /// spawns "Berry2" and stores 3, which the decrement pass in GenerateFieldElements later
        /// turns into 2.
        /// </summary>
        private void GenerateRandomBerry(Slot slot, Match3Field m3Field, Randomizing.IRandomizer randomizer)
        {
            int chpNum = m3Field.GetNewRandomChipId(slot.x, slot.y, randomizer) - 1;//По сути это не нужно бы было, но внутри функции в конце увеличивается на 1
            Berry chip = GetNewElement<Berry>("Berry" + chpNum, slot);
            m3Field.chips[slot.x, slot.y] = chpNum + 1;
        }

        /// <summary>
        /// Fetches a content item by name and places it at index 0 of the parent's chip if the
        /// parent has one, otherwise of the parent itself. It then snaps the item to the parent's
        /// position. Passing a null parent leaves the item unparented and unpositioned.
        /// </summary>
        public T GetNewElement<T>(string itemName, Element parent) where T: Element
        {
            T element = GameManager.Match3Module.ContentManager.GetItem<T>(itemName);
            element.name = itemName;
            if (parent != null)
            {
                Chip chip = parent.GetChild<Chip>(false);
                if (chip != null)
                {
                    chip.Insert(element, 0);
                }
                else
                {
                    parent.Insert(element, 0);
                }

                element.transform.position = parent.transform.position;
            }

            TileAudioFXData audioData = element.AudioFXData;
            // The appear sound plays for every element created, including those placed during
            // field generation.
            MonoSingleton<AudioAssistant>.Instance.Shot(audioData.AppearClipName, 0f);

            return element;
        }


        /// <summary>
        /// The substrate's name gains the slot coordinates, for example "Portal_3x5". It is
        /// registered on the slot as well as parented to it.
        /// </summary>
        public T GetNewSubstrate<T>(string itemName, Slot parent) where T : Substrate
        {
            T element = GameManager.Match3Module.ContentManager.GetItem<T>(itemName);
            element.name = itemName + "_" + parent.x + "x" + parent.y;
            element.slot = parent;
            element.transform.SetParent(parent.transform);
            element.transform.position = parent.transform.position;
            parent.AddSubstrate(element);

            return element;
        }

        /// <summary>
        /// Links the slots to the right, above and diagonally from mainSl to its chip, hiding any
        /// chip already there: the whole block, so multiplier 3 links the 8 other slots of a 3x3
        /// block. Every linked slot must exist.
        /// </summary>
        public void InitMultiChip<T>(Slot mainSl, int multiplier, Match3Field m3Field) where T:Chip
        {
            T mainchip = mainSl.GetChild<T>(false);
            Slot childSlot;
            for (int i = 1; i < multiplier; i++)
            {
                childSlot = m3Field.GetSlot(mainSl.x + i, mainSl.y);
                if (childSlot.GetChild<Chip>(false))
                {
                    childSlot.GetChild<Chip>(false).HideChip();
                }
                childSlot.LinkChip(mainchip);
            }
            for (int i = 1; i < multiplier; i++)
            {
                childSlot = m3Field.GetSlot(mainSl.x, mainSl.y + i);
                if (childSlot.GetChild<Chip>(false))
                {
                    childSlot.GetChild<Chip>(false).HideChip();
                }
                childSlot.LinkChip(mainchip);
            }
            for (int i = 1; i < multiplier; i++)
            for (int j = 1; j < multiplier; j++)
            {
                childSlot = m3Field.GetSlot(mainSl.x + i, mainSl.y + j);
                if (childSlot.GetChild<Chip>(false))
                {
                    childSlot.GetChild<Chip>(false).HideChip();
                }
                childSlot.LinkChip(mainchip);
            }
        }

        /// <summary>
        /// Parents a border to the slot and scales it to 1.04 of the slot's size so its edge
        /// overlaps neighbouring slots slightly. Pass autoRefresh false when the caller refreshes
        /// it with other options.
        /// </summary>
        public FieldBorder GetNewFieldBorder(Slot slot, Match3Field m3Field, bool autoRefresh = true)
        {
            FieldBorder border = GameManager.Match3Module.ContentManager.GetItem<FieldBorder>("FieldBorder");
            border.name = "FieldBorder";
            border.transform.SetParent(slot.transform);
            border.transform.position = slot.transform.position;
            border.transform.localScale = new Vector3(1.04f, 1.04f, 1f);
            border.slot = slot;
            if (autoRefresh)
            {
                border.RefreshBorders(m3Field);
            }
            return border;
        }

        /// <summary>
        /// Slots come from the "SlotEmpty" content item and are named "Slot_XxY"; coordinates are
        /// set before Initialize runs.
        /// </summary>
        private Slot GetNewSlot(int x, int y, Vector3 pos, Transform parent)
        {
            Slot item = GameManager.Match3Module.ContentManager.GetItem<Slot>("SlotEmpty");
            item.name = "Slot_" + x + "x" + y;
            item.transform.SetParent(parent);
            item.transform.position = pos;
            item.x = x;
            item.y = y;
            item.Initialize();
            return item;
        }

        /// <summary>
        /// Links portals, animal roads and transporters, then refreshes the borders of water and of
        /// any top child implementing IBorder, so the borders reflect the finished neighbourhood.
        /// </summary>
        private void ProcessTileConnections(Match3Field m3Field)
        {
            ConnectPortals(m3Field);
            ConnectAnimalsRoad(m3Field);
            ConnectTransporters(m3Field);
            List<Slot> slots = m3Field.allSlots;
            for (int i = 0; i < slots.Count; i++)
            {
                Slot slot = slots[i];
                Water water = slot.GetChildFromList<Water>();
                if (water != null)
                {
                    water.RefreshBorders(m3Field);
                }

                Element child = slot.GetChild(true);
                if (child != null && child is IBorder)
                {
                    (child as IBorder).RefreshBorders(m3Field);
                }
            }
        }

        /// <summary>
        /// Pairs each portal with the first portal whose portald is its negation, such as 4 with
        /// -4, and sets Connected on both. A portald of 0 matches the portal itself. Initialize
        /// runs for every portal, paired or not.
        /// </summary>
        private void ConnectPortals(Match3Field m3Field)
        {
            List<Portal> portals = m3Field.GetSubstrates<Portal>();
            for (int p = 0; p < portals.Count; p++)
            {
                Portal p1 = portals[p];
                for (int j = 0; j < portals.Count; j++)
                {
                    Portal p2 = portals[j];
                    if (p1.portald == -p2.portald)
                    {
                        p1.Connected = p2;
                        p2.Connected = p1;
                        break;
                    }
                }
                p1.Initialize();
            }
        }

        /// <summary>
        /// Each animal collects, in list order, the roads whose animId matches its own before
        /// InitializeRoad. UpdateBorders is called on every road once per animal.
        /// </summary>
        private void ConnectAnimalsRoad(Match3Field m3Field)
        {
            List<AnimalRoad> roads = m3Field.GetSubstrates<AnimalRoad>();
            List<Animal> animals = m3Field.GetChips<Animal>();
            for (int a = 0; a < animals.Count; a++)
            {
                Animal animal = animals[a];
                for (int r = 0; r < roads.Count; r++)
                {
                    AnimalRoad aRoad = roads[r];
                    if (animal.animId == aRoad.animId)
                    {
                        animal.road.Add(aRoad);
                    }
                    aRoad.UpdateBorders();
                }
                animal.InitializeRoad();
            }
        }

        /// <summary>
        /// Sorts transporters by trNum and then trId, splits them into runs with equal trNum, and
        /// links each run into a ring. For example, trIds 0, 1, 2 give 0.Prev = 2 and 2.Next = 0,
        /// and a single transporter points to itself both ways.
        /// </summary>
        private void ConnectTransporters(Match3Field m3Field)
        {
            List<Transporter> transporters = m3Field.GetSubstrates<Transporter>();
            transporters.Sort((a, b) =>
            {
                if (a.trNum != b.trNum)
                {
                    return a.trNum - b.trNum;
                }
                else
                {
                    return a.trId - b.trId;
                }
            });

            List<List<Transporter>> groupedTransporters = new List<List<Transporter>>();
            // Sentinel that differs from the first trNum, so the first transporter always opens a
            // new group.
            int prevTrNum = -100;
            for (int i = 0; i < transporters.Count; i++)
            {
                if (prevTrNum != transporters[i].trNum)
                {
                    prevTrNum = transporters[i].trNum;
                    groupedTransporters.Add(new List<Transporter>());
                }

                groupedTransporters[groupedTransporters.Count - 1].Add(transporters[i]);
            }

            for (int i = 0; i < groupedTransporters.Count; i++)
            {
                for (int j = 0; j < groupedTransporters[i].Count; j++)
                {
                    Transporter tr = groupedTransporters[i][j];
                    tr.Prev = (j <= 0) ? groupedTransporters[i][groupedTransporters[i].Count - 1] : groupedTransporters[i][j - 1];
                    tr.Next = (j >= groupedTransporters[i].Count - 1) ? groupedTransporters[i][0] : groupedTransporters[i][j + 1];
                    tr.Initialize();
                }
            }
        }
        
        /// <summary>
        /// Waters are initialized before the slots so each SlotGravity is set up with the final
        /// field-wide flags for water, portals and walls.
        /// </summary>
        private void ProcessGravityChecking(Match3Field m3Field)
        {
            List<Wall> walls = m3Field.GetItems<Wall>();
            List<Water> waters = m3Field.GetItems<Water>();

            bool hasWalls = (walls!=null && walls.Count > 0);
            bool hasPortals = (m3Field.GetSubstrates<Portal>().Count > 0);

            bool hasWaters = false;
            if (waters != null && waters.Count > 0)
            {
                hasWaters = !hasWaters;
                for (int i = 0; i < waters.Count; i++)
                {
                    waters[i].InitializeAfterFieldGeneration();
                }
            }

            List<Slot> slots = m3Field.allSlots;
            for (int i = 0; i < slots.Count; i++)
            {
                SlotGravity slotGr = slots[i].GetComponent<SlotGravity>();
                slotGr.InitAfterFieldGeneration(hasWaters, hasPortals, hasWalls);
            }
        }

        /// <summary>
        /// Returns without effect when the level has no DCS settings or its FruitChanceDCSet is
        /// absent or not usable.
        /// </summary>
        private void AnalizeLevelComplexity(LevelDataSO ld)
        {
            LevelDCSettings lvlSettings = ld.dcsData;
            if (lvlSettings == null)
            {
                return;
            }

            FruitChanceDCSet chance = lvlSettings.GetDCSet<FruitChanceDCSet>();
            if (chance == null || !chance.CanUse())
            {
                return;
            }

            chance.ProcessFruitsChance(ld.fieldData);
        }

        /// <summary>
        /// Only fruits with a positive probability are added, to both the level list and the
        /// general chip list; entries with zero or negative probability are skipped.
        /// </summary>
        public void SetFruitsProbability(Match3Level.FieldDataSO fd)
        {
            foreach (var fruit in fd.fruits)
            {
                if (fruit.probability > 0)
                {
                    ChipSet.AddLevelChip(fruit.num, fruit.probability);
                    ChipSet.AddChip(fruit.num, fruit.probability);
                }
            }
        }

        /// <summary>
        /// Includes inactive particle objects under each slot, so a disabled system can be switched
        /// back on.
        /// </summary>
        public void EnableElementsParticles(Match3Field m3Field, bool status)
        {
            List<Slot> slots = m3Field.allSlots;
            for (int i = 0; i < slots.Count; i++)
            {
                Slot slot = slots[i];
                ParticleSystem[] particles = slot.GetComponentsInChildren<ParticleSystem>(true);
                if (particles != null && particles.Length > 0)
                {
                    for (int j = 0; j < particles.Length; j++)
                    {
                        particles[j].gameObject.SetActive(status);
                    }
                }
            }
        }
    }
}
