/*
 * Drives a health bar whose fill eases toward current HP divided by fullHp, shows a shrinking
 * damage segment and a flash on each hit, and refills to full HP two seconds after HP reaches
 * zero. DealDamage lowers HP and, for positive amounts, runs the damage path, otherwise just eases
 * the fill. Update polls CheckHealth only while alive, which schedules Spawn through Invoke.
 */
using UnityEngine;

public class Healthbar : MonoBehaviour {

    [SerializeField]
    private UILabel label;

    [SerializeField]
    private UIProgressBar hpBar;

    [SerializeField]
    private UIProgressBar dmgBar;

    [SerializeField]
    private UIWidget background;

    [SerializeField]
    private UIWidget flashFx;

    [SerializeField]
    private UISprite flashFxSprite;

    [SerializeField]
    private MultiParticleController thumb;

    [SerializeField]
    private Transform stars;

    [SerializeField]
    private float fullHp = 120;
    public float FullHp
    {
        get
        {
            return fullHp;
        }
        set
        {
            fullHp = value;
        }
    }

    private bool alive = true;

    private Transform dmgTransform;
    private float currentHp;
    private float barWidth;
    private bool isTweening;

    void Start()
    {
        barWidth = background.localSize.x;
        dmgTransform = dmgBar.GetComponentInChildren<Transform>();
        Spawn();
    }

    void CheckHealth()
    {
        // alive is cleared before scheduling, so Update stops polling and Spawn is queued once per
        // death.
        if (currentHp <= 0)
        {
            alive = false;
            Invoke("Spawn", 2);
        }
    }

    void Spawn()
    {
        currentHp = fullHp;
        alive = true;
        UpdateHP();
    }

    public void DealDamage(int dmg)
    {
        currentHp -= dmg;

        // Zero or negative amounts skip the flash and damage segment and only ease the fill to the
        // new ratio.
        if (dmg > 0)
        {
            DamageHP(dmg);
        }
        else
        {
            UpdateHP();
        }
    }

    void UpdateHP()
    {
        // Eases from the bar's shown value to the HP ratio, for example 90 of 120 gives 0.75.
        LeanTween.value(gameObject, UpdateHPCallback, hpBar.value, currentHp / fullHp, 0.5f).setEase(LeanTweenType.easeOutExpo).setDelay(0.2f).setOnComplete(OnTweenComplete);
    }

    void DamageHP(float dmg)
    {
        if (thumb != null)
        {
            thumb.OneShotAll(dmg / fullHp);
        }
        hpBar.value = currentHp / fullHp;

        if (isTweening)
        {
            // Cancels every LeanTween on this object, the HP tween included, so the new damage
            // tween starts alone.
            LeanTween.cancel(gameObject);
        }
        dmgBar.value = dmg / fullHp;

        flashFxSprite.width = (int)(dmgBar.value * barWidth) + 150; // magic value

        // With barWidth 200, hpBar 0.5 and dmgBar 0.25 this gives x = 200 * (0.5 - 0.375) = 25.
        flashFx.transform.localPosition = new Vector3(barWidth * (hpBar.value + (dmgBar.value - 1) / 2), flashFx.transform.localPosition.y, flashFx.transform.localPosition.z);
        flashFx.GetComponent<UITweener>().ResetToBeginning();
        flashFx.GetComponent<UITweener>().PlayForward();

        LeanTween.value(gameObject, UpdateDmgCallback, dmgBar.value, 0, 0.5f).setEase(LeanTweenType.easeOutExpo).setDelay(0.2f).setOnComplete(OnTweenComplete);
        isTweening = true;

        // Starts the damage segment at the right edge of the remaining fill.
        dmgTransform.localPosition = new Vector3(hpBar.value * barWidth, dmgBar.transform.localPosition.y , dmgBar.transform.localPosition.z);
        if (stars != null && thumb != null)
        {
            stars.localPosition = thumb.transform.localPosition;
        }
    }

    private void UpdateDmgCallback(float val)
    {
        dmgBar.value = val;
    }

    private void UpdateHPCallback(float val)
    {
        hpBar.value = val;
    }

    void OnTweenComplete()
    {
        isTweening = false;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        label.gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        label.gameObject.SetActive(true);
    }

    void Update()
    {
        if (!alive)
        {
            return;
        }

        CheckHealth();

    }
}
