// Receives the end of an animation (by its name), as sent from an animation event.
public interface AnimationListener
{
    void AnimationFinished(string _name);
}
