namespace UnityEngine.PostProcessing
{
    // Special attribute used to determine if a given field should be drawn as a trackball control
    // in the inspector

    public sealed class TrackballAttribute : PropertyAttribute
    {
        public readonly string method;

        // `method` can be specified to use an alternate method to draw the controller
        public TrackballAttribute(string method)
        {
            // Name of an alternate drawing method; may be used to draw the trackball differently.
            this.method = method;
        }
    }

    // Special attribute used to group a set of vectors so they're displayed as a
    // single set of controllers in the inspector

    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
    }
}
