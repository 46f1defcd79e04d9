namespace QuateRel.UI
{
    /// <summary>
    /// Holds the Graphy performance overlay (frame rate, memory) above the rest of the UI, where
    /// it neither takes clicks nor hides behind windows. One per scene.
    /// </summary>
    public class GraphyFrame : Frame
    {
        public static GraphyFrame Spawn()
        {
            var frame = UIManager.Current.CreateFrame<GraphyFrame>();
            frame.Show();
            return frame;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            name = "Graphy";
            Interactable = false;
            Priority = 10000;
            Instantiate(R.UtilityPrefabs.Graphy, transform);
        }
    }
}
