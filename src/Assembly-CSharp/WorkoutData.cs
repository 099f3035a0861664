/*
 * An unchangeable record of one workout result, holding a name, old value, new value and maximum
 * that are read through getters.
 */
using Common.Helpers;

public class WorkoutData {
    string name;
    float oldValue;
    float newValue;
    float maxValue;

    public WorkoutData(string _name, float _oldValue, float _improvement, float _maxValue) {
        name = _name;
        oldValue = _oldValue;
        // The new value is the old value plus the improvement, without clamping: 120 + 15 gives
        // 135.
        newValue = oldValue + _improvement;
        maxValue = _maxValue;
    }

    public string GetName() {
        return name;
    }
    public float GetOldValue() {
        return oldValue;
    }
    public float GetNewValue() {
        return newValue;
    }
    public float GetMaxValue() {
        return maxValue;
    }
}
