namespace UnityEngine.PostProcessing
{
    // Special attribute used to determine if the composite stack needs to regenerate its command
    // buffers for a specific property (this is important for reconfigurable post-processing shaders
    // like Depth of Field)

    public sealed class GetSetAttribute : PropertyAttribute
    {
        public readonly string name;
        /// <summary>
        /// Marks that the property changed so command buffers are regenerated.
        /// </summary>
        public bool dirty;

        public GetSetAttribute(string name)
        {
            this.name = name;
        }
    }
}
