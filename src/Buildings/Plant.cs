using UnityEngine;
using QuateRel.SceneControl;

namespace QuateRel.Buildings
{
    /// <summary>
    /// A tree or other vegetation. Each position gets a fixed random rotation and size within the
    /// asset's range. Plants placed while the game runs start small and grow (PlantManager);
    /// plants placed while the world is generated or loaded appear fully grown.
    /// </summary>
    public class Plant : Building
    {
        private const float SeedlingScale = 0.1f;

        /// <summary>
        /// Scale the plant grows to; kept in the building's saved custom scale.
        /// </summary>
        public float MaximumScale => CustomScale;

        public new PlantSharedData SharedData
        {
            get => (PlantSharedData)base.SharedData;
            set => base.SharedData = value;
        }

        protected override void OnBuilt()
        {
            base.OnBuilt();

            LazyManager<PlantManager>.Current.GetRotationAndScale(Position, out var rotation, out var scale);
            CustomRotationAngle = rotation * 360f;
            CustomScale = Mathf.Lerp(SharedData.MinScale, SharedData.MaxScale, scale);

            if (SceneController.Current != null && SceneController.Current.Loaded && SharedData.GrowSpeed > 0f)
            {
                transform.localScale = Vector3.one * (MaximumScale * SeedlingScale);
                LazyManager<PlantManager>.Current.Mark(this);
            }
        }
    }
}
