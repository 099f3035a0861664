// An object whose world-UI colliders forward their clicks to it.
public interface ColliderParent
{
    void ListenToClick();
}
