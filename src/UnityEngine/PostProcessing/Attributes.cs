namespace UnityEngine.PostProcessing
{
    // This is a reimplementation of the hidden [GetSet] attribute from the
    // Unity inspector, doesn't work with arrays.
    public sealed class GetSetAttribute : PropertyAttribute
    {
        public readonly string name;
        public bool dirty;

        public GetSetAttribute(string name)
        {
            this.name = name;
        }
    }

    // Re-implementation of the internal [Min] attribute
    public sealed class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float min)
        {
            this.min = min;
        }
    }

    // A custom attribute to use with color wheel drawers
    public sealed class TrackballAttribute : PropertyAttribute
    {
        public readonly string method;

        public TrackballAttribute(string method)
        {
            this.method = method;
        }
    }

    /// <summary>
    /// Marks a group for the trackball drawers and carries no data.
    /// </summary>
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
        public TrackballGroupAttribute()
        {
        }
    }
}
