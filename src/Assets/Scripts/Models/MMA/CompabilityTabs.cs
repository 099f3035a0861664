/// <summary>
/// Holds the last Compability passed to UpdateTabs and returns it as is, or null before the first
/// update.
/// </summary>
public class CompabilityTabs {
    Compability currentCompability;

    public void UpdateTabs(Compability _c) {
        currentCompability = _c;
    }

    public Compability GetMyCompabilityItem() {
        return currentCompability;
    }
}
