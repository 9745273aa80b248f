// Stand-in for the Android host (Xamarin.Android API), no pixels: runs animators together and in sequence.
using System.Collections.Generic;
using System.Linq;

namespace Android.Animation
{
    public sealed class AnimatorSet : Animator
    {
        private readonly List<Node> _nodes = new List<Node>();
        private bool _started;

        public override bool IsRunning { get { return _started; } }

        public Builder Play(Animator anim)
        {
            return new Builder(this, NodeOf(anim));
        }

        // Nodes without dependencies start at once; the others when all they wait for have started (With) or ended (Before/After).
        public override void Start()
        {
            Cancel(false);
            _started = true;
            foreach (var node in _nodes)
            {
                node.Waiting = node.Dependencies.Count;
                node.Launched = node.Ended = false;
            }
            foreach (var node in _nodes.Where(n => n.Waiting == 0).ToList())
            {
                Launch(node);
            }
        }

        /// <summary>
        /// Cancel raises only AnimationEnd because this stub has no cancel event, whereas Android's
        /// AnimatorSet.cancel notifies onAnimationCancel on the set's listeners before
        /// onAnimationEnd.
        /// </summary>
        public override void Cancel()
        {
            Cancel(true);
        }

        private void Cancel(bool raiseEnd)
        {
            if (!_started)
            {
                return;
            }
            _started = false;
            foreach (var node in _nodes)
            {
                node.Animator.Cancel();
            }
            if (raiseEnd)
            {
                RaiseEnd();
            }
        }

        private Node NodeOf(Animator anim)
        {
            var node = _nodes.FirstOrDefault(n => n.Animator == anim);
            if (node == null)
            {
                node = new Node { Animator = anim };
                _nodes.Add(node);
                anim.AnimationEnd += (s, e) => Ended(node);
            }
            return node;
        }

        private void Launch(Node node)
        {
            node.Launched = true;
            node.Animator.Start();
            Reached(node, false);
        }

        private void Ended(Node node)
        {
            if (!_started || !node.Launched || node.Ended)
            {
                return;
            }
            node.Ended = true;
            Reached(node, true);
            if (_started && _nodes.All(n => n.Ended))
            {
                _started = false;
                RaiseEnd();
            }
        }

        private void Reached(Node node, bool end)
        {
            foreach (var other in _nodes.Where(n => !n.Launched && n.Dependencies.Contains((node, end))).ToList())
            {
                if (--other.Waiting == 0)
                {
                    Launch(other);
                }
            }
        }

        internal sealed class Node
        {
            public Animator Animator;
            public readonly List<(Node, bool)> Dependencies = new List<(Node, bool)>();
            public int Waiting;
            public bool Launched, Ended;
        }

        public sealed class Builder
        {
            private readonly AnimatorSet _set;
            private readonly Node _node;

            internal Builder(AnimatorSet set, Node node)
            {
                _set = set;
                _node = node;
            }

            public Builder With(Animator anim)
            {
                _set.NodeOf(anim).Dependencies.Add((_node, false));
                return this;
            }

            public Builder Before(Animator anim)
            {
                _set.NodeOf(anim).Dependencies.Add((_node, true));
                return this;
            }

            public Builder After(Animator anim)
            {
                _node.Dependencies.Add((_set.NodeOf(anim), true));
                return this;
            }
        }
    }
}
