// Stand-in for UnityEngine.Ray (Unity engine): origin plus normalized direction.
namespace UnityEngine
{
    public partial struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
}
