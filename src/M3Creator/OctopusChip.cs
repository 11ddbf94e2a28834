/*
 * A field chip whose first attribute is an id shown in a text label and whose second is a level
 * that drives the art view. Initialize replays every stored attribute through
 * OnAttributeValueChanged, so label and art match the saved values. GetStartIndex scans the whole
 * field for ids already used by octopus chips and returns the lowest free one. FillFromPrevious
 * can then write that id into the attribute and the label.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace M3Creator
{


    public class OctopusChip : BaseChip, IAutoFill
    {
        [SerializeField]
        private Text _idText;

        public override void Initialize()
        {
            base.Initialize();

            for (int i = 0; i < attributes.Length; i++)
            {
                OnAttributeValueChanged(i, attributes[i].attValue);
            }
        }

        public void FillFromPrevious(IAddAttribute addAttribute, int startIndex)
        {

            // The base handler is called directly, so this override's level refresh is skipped and
            // the label is set by hand below.
            base.OnAttributeValueChanged(0, startIndex.ToString());
            _idText.text = startIndex.ToString();
        }

        public int GetStartIndex()
        {
            List<int> candidateIds = new List<int>();
            List<int> busyId = new List<int>();
            int startIndex = 1;
            // Candidates run from 1 through 99.
            for (int i = startIndex; i < 100; i++)
            {
                candidateIds.Add(i);
            }

            Cell[,] cells = M3CreatorController.Instance.GetField();
            var fieldSize = M3CreatorController.Instance.GetFieldSize();
            for (int i = 0; i < fieldSize.x; i++)
            {
                for (int j = 0; j < fieldSize.y; j++)
                {
                    // The as-cast yields null for any cell chip that is not an octopus, so those
                    // cells are skipped.
                    OctopusChip chip = cells[i, j].GetChip() as OctopusChip;
                    if (chip != null)
                    {
                        int id = chip.attributes[0].GetIntValue();
                        if (!busyId.Contains(id))
                        {
                            busyId.Add(id);
                        }
                    }
                }
            }

            // Candidates are ascending, so the first free one is the smallest; with ids 1, 2 and 4
            // taken it returns 3.
            for (int i = 0; i < candidateIds.Count; i++)
            {
                if (!busyId.Contains(candidateIds[i]))
                {
                    return candidateIds[i];
                }

            }

            // Reached only when every id from 1 to 99 is taken.
            return startIndex;
        }

        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);

            int id = attributes[0].GetIntValue();
            int level = attributes[1].GetIntValue();

            // The predicate matches level - 1, so level 3 accepts 2.
            ChangeView(artRoot.imgs,x => x == level - 1);
            _idText.text = id.ToString();
        }
    }
}
