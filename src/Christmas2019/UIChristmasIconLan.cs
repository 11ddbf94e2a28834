/*
 * A Christmas event icon that adds two things to the base special-event icon: a modifier badge
 * shown while the event's current modifier is active, and a floating points text. Each time the
 * base updates the timer text, the icon reads the event's last added score (including the
 * modifier) and resets it to zero. If that score is positive, it plays a fly-up animation from
 * just above the icon down to its position.
 */
namespace Christmas2019
{
    using TMPro;
    using UnityEngine;

    public class UIChristmasIconLan: UISpecialEventIcon
    {
        [SerializeField]
        private GameObject _flyTextPrefab;
        
        [SerializeField]
        private GameObject _modificatorView;

        protected override void UpdateTimerText()
        {
            base.UpdateTimerText();
            TryPlayAddedPointsAnim();
        }

        public override void Init(IconPart iconPart)
        {
            base.Init(iconPart);
            if (_modificatorView != null)
            {
                var christmasEvent = iconPart.EventItem as ChristmasEventItem;
                // Badge visibility is set only here, at Init.
                _modificatorView.gameObject.SetActive(christmasEvent.CurrentModificator.IsModificatorActive());
            }
        }

        private void TryPlayAddedPointsAnim()
        {
            var points = GetLastAddedPoints();
            if(points > 0 && _flyTextPrefab != null)
            {
                var rect = base.GetComponent<RectTransform>();
                var flyingAnimParams = new UIFlyingAnimParams
                                       {
                                           startPoint = rect.position + new Vector3(0, 0.5f, 0),
                                           endPoint = rect.position,
                                           flyingAnimType = FlyingElementAnimType.tPointsAdded,
                                           spawnPrefab = _flyTextPrefab
                                       };
                // The sign is always "+", because only positive points pass the check above.
                string sign = points >= 0 ? "+" : "-";
                int amount = Mathf.Abs(points);
                // The text is set on the same prefab that is passed as spawnPrefab, before the
                // animation is played.
                _flyTextPrefab.GetComponentInChildren<TextMeshProUGUI>().text = $"{sign}{amount}";
                MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(flyingAnimParams);
            }
        }
        
        private int GetLastAddedPoints()
        {
            var christmasEvent = (iconPart.EventItem as ChristmasEventItem);
            var points = 0;
            if(christmasEvent != null)
            {
                points = christmasEvent.LastAddedScoresIncludeMod;
                // Reading consumes the value, so each score gain animates once: 30 points show as
                // +30 on one tick and nothing on the next.
                christmasEvent.LastAddedScoresIncludeMod = 0;
            }
            
            return points;
        }
    }
}
