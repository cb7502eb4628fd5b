// Stands in for the Unity engine: physics boxes, sound, rendering, animation and UI text.
namespace UnityEngine
{
    public enum RigidbodyConstraints { None, FreezeAll }

    /// <summary>
    /// Unit mass: Host.Frame moves it by velocity × deltaTime unless it is frozen.
    /// </summary>
    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        internal Vector3 velocity;

        public void AddForce(float x, float y, float z)
        {
            velocity += new Vector3(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
        }
    }

    /// <summary>
    /// A box, center and size relative to its object's position, that Host.Frame checks for overlaps.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal virtual Vector3 box => size;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position + center, b = other.transform.position + other.center;
            Vector3 sa = box, sb = other.box;
            return System.Math.Abs(a.x - b.x) * 2 < sa.x + sb.x
                && System.Math.Abs(a.y - b.y) * 2 < sa.y + sb.y
                && System.Math.Abs(a.z - b.z) * 2 < sa.z + sb.z;
        }
    }

    /// <summary>
    /// Its box is height tall; the ground is y = 0.
    /// </summary>
    public class CharacterController : Collider
    {
        public float height = 2;
        public bool isGrounded;

        internal override Vector3 box => new Vector3(size.x, height, size.z);

        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            isGrounded = position.y < 0;
            if (isGrounded) position.y = 0;
            transform.position = position;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Host side: entry and clipLength. A played state lasts clipLength seconds, then the animator is
    /// back at the entry state.
    /// </summary>
    public class Animator : Component
    {
        public string entry;
        public float clipLength;
        private string state;
        private float playedAt;

        public void Play(string stateName)
        {
            state = stateName;
            playedAt = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state != null && Time.time - playedAt < clipLength ? state : entry);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;
        internal AnimatorStateInfo(string state) => this.state = state;
        public bool IsName(string name) => name == state;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
