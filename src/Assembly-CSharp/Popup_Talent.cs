/*
 * Drives one talent badge inside the unlock popup. Setup stores the icon, activation, lock state
 * and rarity, then redraws the badge. A click while locked hides the parent TalentUnlocker's lock
 * text, puffs smoke and fires the animator's unlock trigger. Unlock then reveals the real icon,
 * bursts particles, plays the position tween and asks the parent to tween its title. FastForward
 * lets the parent skip ahead.
 */
using Assets.Scripts.User;
using UnityEngine;

public class Popup_Talent : MonoBehaviour {
    private TalentRarity rarity;

    public UISprite glow;
    public UISprite icon;
    public UISprite bg;
    public UISprite additive;
    public ParticleSystem flames;
    public ParticleSystem sparks;
    public ParticleSystem bling;
    public ParticleSystem splash;
    public ParticleSystem smoke;

    private bool activated;
    private bool locked;

    public Animator anim;

    private Color32 col;

    private int iconID;

    public void Setup(int _iconID, bool _activated, bool _locked, byte _rarity) {
        iconID = _iconID;
        activated = _activated;
        locked = _locked;
        // The byte is cast straight to TalentRarity, and a value that matches none of the four
        // cases in UpdateVisuals leaves the colour black.
        rarity = (TalentRarity)_rarity;
        UpdateVisuals();
    }

    public void OnClick() {
        if(locked) {
            // Stops the idle scale tween and resets the scale to one before the unlock animation.
            // A TalentUnlocker must exist on this object or on an ancestor.
            GetComponent<TweenScale>().enabled = false;
            transform.localScale = Vector3.one;
            GetComponentInParent<TalentUnlocker>().LockClicked();
            smoke.Emit(10);
            PlayUnlockAnimation();
        }
    }

    void PlayUnlockAnimation() {
        // The animator is switched on here before the trigger is set.
        anim.enabled = true;
        anim.SetTrigger("unlock");
    }

    public void FastForward() {
        // TalentUnlocker.Close calls this while its unlocked flag is still false, so a speed of
        // 100 and zero tween timing skip the reveal.
        anim.speed = 100;
        GetComponent<TweenPosition>().duration = 0;
        GetComponent<TweenPosition>().delay = 0;
    }

    public void Unlock() {
        // Locked is cleared first so that UpdateVisuals takes the unlocked branch and shows the
        // real icon instead of icon 0.
        locked = false;
        SelectIcon(iconID);
        UpdateVisuals();
        splash.Emit(200);
        GetComponent<TweenPosition>().Toggle();
        GetComponentInParent<TalentUnlocker>().TweenText();
    }

    public void EmitSmoke() {
        smoke.Emit(50);
    }
    void UpdateVisuals() {
        if(!locked) {
            // Black remains only when rarity matches no case. For example, RARE gives
            // (129,201,255), and the additive layer gets that colour at alpha 125.
            col = Color.black;

            switch(rarity) {
            case TalentRarity.UNCOMMON:
                col = GetTalentColor.Common();
                additive.color = new Color32(col.r, col.g, col.b, 90);
                break;
            case TalentRarity.RARE:
                col = GetTalentColor.Rare();
                additive.color = new Color32(col.r, col.g, col.b, 125);
                break;
            case TalentRarity.EPIC:
                col = GetTalentColor.Epic();
                additive.color = new Color32(col.r, col.g, col.b, 125);
                break;
            case TalentRarity.LEGENDARY:
                col = GetTalentColor.Legendary();
                additive.color = new Color32(col.r, col.g, col.b, 160);
                bling.gameObject.SetActive(true);
                break;
            }

            splash.startColor = glow.color = col;
            bling.startColor = glow.color = col;
            sparks.startColor = glow.color = col;
            flames.startColor = glow.color = col;

            // Sparks and the additive layer appear only while activated. Legendary bling also
            // follows activation, which overrides the SetActive(true) in the switch.
            sparks.gameObject.SetActive(activated);
            additive.gameObject.SetActive(activated);
            if(rarity == TalentRarity.LEGENDARY) {
                bg.spriteName = "talentBtn_bg_golden";
                bling.gameObject.SetActive(activated);
            } else {
                bg.spriteName = "talentBtn_bg";
            }

            if(!activated) {
                // Inactive talents are dimmed: particle and glow colours drop to alpha 90, so RARE
                // becomes (129,201,255,90), and the background drops to alpha 150.
                col = new Color32(col.r, col.g, col.b, 90);
                splash.startColor = glow.color = col;
                bling.startColor = glow.color = col;
                sparks.startColor = glow.color = col;
                flames.startColor = glow.color = col;

                bg.color = new Color32(255, 255, 255, 150);
            } else {
                bg.color = Color.white;
            }
            SelectIcon(iconID);
        } else {
            // The locked state hides the effects, greys the glow and shows icon 0 on the plain
            // background.
            flames.gameObject.SetActive(false);
            sparks.gameObject.SetActive(false);
            additive.gameObject.SetActive(false);
            bling.gameObject.SetActive(false);

            glow.color = Color.grey;

            SelectIcon(0);
            bg.spriteName = "talentBtn_bg";
        }
    }

    public void SelectIcon(int _id) {
        icon.spriteName = "Talent_icon_" + _id;
        // Falls back to Talent_icon_1 when the atlas has no sprite with that name. For example, id
        // 42 tries Talent_icon_42 first.
        if(icon.GetAtlasSprite() == null) {
            icon.spriteName = "Talent_icon_" + 1;
        }
    }
}
