/*
 * Drives one talent button on a talents screen. Setup stores the slot position, id, name, icon,
 * activation, lock state, rarity and screen object, then redraws the button. Clicking a locked
 * button plays a warning and shows the tooltip, unless the screen's debugUnlock is set or U is
 * held, in which case it plays the unlock animation. Clicking an unlocked button toggles it: the
 * screen must first report a free slot, and the change is reported through OccupySlot with the
 * button's position.
 */
using UnityEngine;

public class Talent_Button : MonoBehaviour {
    private byte rarity;

    public UISprite glow;
    public UISprite icon;
    public UISprite bg;
    public UISprite front;
    public UISprite additive;
    public ParticleSystem flames;
    public ParticleSystem sparks;
    public ParticleSystem bling;
    public ParticleSystem splash;
    public ParticleSystem smoke;
    public UILabel nameDisplay;

    private bool activated;
    private bool locked;

    public Animator anim;

    private Color32 col;

    private int placing;
    private byte talentID;

    private Talents tm;
    string talentName;

    private int iconID;

    public void Setup(Assets.Scripts.User.FighterInfo fighterInfo, int _place, byte talentId, string _name, string _desc, int _iconID, bool _activated, bool _locked, byte _rarity, Talents talentsScreen) {
        placing = _place;
        talentID = talentId;
        talentName = _name;
        iconID = _iconID;
        activated = _activated;
        locked = _locked;
        rarity = _rarity;
        tm = talentsScreen;
        UpdateVisuals();
    }

    public void OnClick() {
        if(locked) {
            if(tm.debugUnlock || Input.GetKey(KeyCode.U)) {
                PlayUnlockAnimation();
            } else {
                anim.SetTrigger("locked");
                Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.WARNING);
                NotifyToolTip();
            }
        } else {
            Toggle();
        }
    }

    void Toggle() {
        // Activation needs IfOpenSlots to return true. Otherwise the button stays off but is still
        // redrawn. Deactivation always frees the slot.
        if(!activated) {
            if(tm.IfOpenSlots()) {
                activated = true;
                tm.OccupySlot(true, (byte)placing);
            }
        } else {
            activated = false;
            tm.OccupySlot(false, (byte)placing);
        }

        UpdateVisuals();

        if(activated) {
            splash.Emit(100);
        }
    }

    public void NotifyToolTip() {
        // Does nothing when Setup received no screen.
        if(tm != null) {
            tm.ShowMyToolTip(talentID, placing);
        }
    }

    void PlayUnlockAnimation() {
        anim.SetTrigger("unlock");
    }

    public void Unlock() {
        // Toggle runs while locked is still true. A newly unlocked talent is therefore equipped at
        // once when a slot is free, and an already active one would be switched off. Its first
        // redraw still shows the locked look until the later UpdateVisuals.
        Toggle();
        locked = false;
        SelectIcon(iconID);
        NotifyToolTip();
        UpdateVisuals();
        splash.Emit(200);
    }

    public void EmitSmoke() {
        smoke.Emit(50);
    }
    void UpdateVisuals() {
        if(!locked) {
            col = Color.black;

            // Bytes 1 and 5 share the Common colour. 2 gives Rare, 3 Epic and 4 Legendary with
            // bling. Any other value leaves col black and the additive colour unchanged.
            switch(rarity) {
            case 1:
            case 5:
                col = GetTalentColor.Common();
                additive.color = new Color32(col.r, col.g, col.b, 90);
                break;
            case 2:
                col = GetTalentColor.Rare();
                additive.color = new Color32(col.r, col.g, col.b, 125);
                break;
            case 3:
                col = GetTalentColor.Epic();
                additive.color = new Color32(col.r, col.g, col.b, 125);
                break;
            case 4:
                col = GetTalentColor.Legendary();
                additive.color = new Color32(col.r, col.g, col.b, 160);
                bling.gameObject.SetActive(true);
                break;
            }

            // One chained assignment gives all four particle systems, the glow and the front
            // sprite the same colour.
            splash.startColor = bling.startColor = sparks.startColor = flames.startColor = glow.color = front.color = col;

            // Flames, sparks and the additive layer show only while activated. Legendary bling
            // follows activation as well.
            flames.gameObject.SetActive(activated);
            sparks.gameObject.SetActive(activated);
            additive.gameObject.SetActive(activated);
            if(rarity == 4) {
                bg.spriteName = "talentBtn_bg_golden";
                bling.gameObject.SetActive(activated);
            } else {
                bg.spriteName = "talentBtn_bg";
            }

            if(!activated) {
                // Inactive buttons are dimmed: effects drop to alpha 90, so Epic becomes
                // (181,57,230,90), and the background and name drop to alpha 150.
                col = new Color32(col.r, col.g, col.b, 90);
                splash.startColor = bling.startColor = sparks.startColor = flames.startColor = glow.color = front.color = col;

                bg.color = new Color32(255, 255, 255, 150);
                nameDisplay.color = new Color32(204, 204, 204, 150);
            } else {
                bg.color = Color.white;
                nameDisplay.color = new Color32(204, 204, 204, 255);
            }
            nameDisplay.text = talentName;
            SelectIcon(iconID);
        } else {
            flames.gameObject.SetActive(false);
            sparks.gameObject.SetActive(false);
            additive.gameObject.SetActive(false);
            bling.gameObject.SetActive(false);

            glow.color = Color.grey;
            // Locked buttons hide the name and show icon 0 on the plain background.
            nameDisplay.text = string.Empty;

            SelectIcon(0);
            bg.spriteName = "talentBtn_bg";
        }
    }

    public void SelectIcon(int _id) {
        icon.spriteName = "Talent_icon_" + _id;
        // Logs each chosen sprite name, then falls back to Talent_icon_1 when the atlas lacks that
        // sprite.
        Debug.Log(icon.spriteName);
        if(icon.GetAtlasSprite() == null) {
            icon.spriteName = "Talent_icon_" + 1;
        }
    }
}
