// Animates a DXSlider's shown value from the old value to the new one (DevExpress.Maui.Editors
// part). CurrentValue is the value to show while it runs and null when idle. Where the slider has
// no animation host (no platform view with an animation manager), it ends at once at the new value.
using Microsoft.Maui.Animations;

namespace DevExpress.Maui.Editors.Internal {
    public class DXSliderAnimation {
        readonly VisualElement owner;
        readonly string name;
        readonly uint length;
        readonly Easing easing;
        readonly Action progress;
        bool running;

        public DXSliderAnimation(VisualElement owner, string name, uint length, Easing easing, Action progress) {
            this.owner = owner; this.name = name; this.length = length; this.easing = easing; this.progress = progress;
        }

        public double? CurrentValue { get; private set; }

        public void Animate(double from, double to) {
            Stop();
            if (length == 0 || from == to || !HasAnimationHost()) {
                progress();
                return;
            }
            running = true;
            var animation = new Microsoft.Maui.Controls.Animation(v => { CurrentValue = v; progress(); }, from, to, easing);
            animation.Commit(owner, name, 16, length, finished: (v, cancelled) => {
                running = false;
                CurrentValue = null;
                progress();
            });
        }

        public void Stop() {
            if (running) owner.AbortAnimation(name);
            running = false;
            CurrentValue = null;
        }

        bool HasAnimationHost() {
            for (Element e = owner; e != null; e = e.Parent) {
                var context = e.Handler?.MauiContext;
                if (context != null) return context.Services.GetService(typeof(IAnimationManager)) != null;
            }
            return false;
        }
    }
}
