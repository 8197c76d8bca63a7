// Stand-ins for the tween package and the waypoint package's spline mover, not their code: the
// members the game's scripts call, written from those calls.
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal bool playing;

        public bool IsPlaying()
        {
            return playing;
        }
    }
}

namespace SWS
{
    using DG.Tweening;

    // Carries its object along the points of path at speed units per second while its tween plays.
    public class splineMove : MonoBehaviour
    {
        public Vector3[] path;
        public float speed;
        public Tween tween;
        // Set by the game to halt the move.
        public bool stop;
        int next;

        public void StartMove()
        {
            next = 0;
            tween = new Tween { playing = true };
        }

        public void Pause()
        {
            if (tween != null)
            {
                tween.playing = false;
            }
        }

        public void Resume()
        {
            if (tween != null)
            {
                tween.playing = true;
            }
        }

        // Ends the move.
        public void stopmovement()
        {
            Pause();
            tween = null;
        }

        void Update()
        {
            if (stop || tween == null || !tween.IsPlaying())
            {
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, path[next], speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, path[next]) == 0 && ++next == path.Length)
            {
                Pause();
            }
        }
    }
}
