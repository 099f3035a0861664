/*
 * Drives a test scene for fight animations and compares the client's animation move names with
 * names built from server storage data. On start it initializes storage and logging, then fills
 * the move dropdown from the client animation move table. The selected dropdown entry sets the
 * duration label and the random attacker and defender animations played on the two test fighters.
 * A button handler walks every stored situation and move to build names of the form
 * start_move_outcome_end, compares them with the client list both ways, and shows the four lists
 * in scroll views on a panel that starts hidden. A static helper alpha-blends one texture onto the
 * center of another, either in one call or spread over frames.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Obravel.Logger;
using Obravel.Storage;
using Common.ByteParser;

using UnityEngine;
using UnityEngine.UI;

using StorageSituationGsi = Common.Models.StorageModels.GridStorageItems.SituationGSI;
using StorageSituationGrsi = Common.Models.StorageModels.GridStorageItems.SituationGRSI;
using StorageMoveGsi = Common.Models.StorageModels.GridStorageItems.MoveGSI;
using StorageMoveGrsi = Common.Models.StorageModels.GridStorageItems.MoveGRSI;

using Common.Enums;

public class TestFightScreen : MonoBehaviour
{
    #region Attributes

    [SerializeField]
    private Dropdown MovesList;
    [SerializeField]
    private Text animationLength;
    [SerializeField]
    private TestFight testFight;

    [SerializeField]
    private RectTransform MissingAnimationsScreen;

    [SerializeField]
    private ScrollRect ServerAnimationsScroll;
    [SerializeField]
    private ScrollRect ClientAnimationsScroll;
    [SerializeField]
    private ScrollRect ServerMissingAnimationsScroll;
    [SerializeField]
    private ScrollRect ClientMissingAnimationsScroll;

    [SerializeField]
    private float slideSpeed = 1f;

    /// <summary>
    /// Filled by Init from the client move table keys; it is the client side of both set
    /// differences in OnGetAllMoveCombinations.
    /// </summary>
    private List<string> clientAnimationMoves = new List<string>();
    /// <summary>
    /// Rebuilt on each OnGetAllMoveCombinations call from storage data and deduplicated after
    /// filling.
    /// </summary>
    private List<string> serverAnimationMoves = new List<string>();

    /// <summary>
    /// Every executable move is expanded once per outcome in this list and once per role in
    /// moveRoles.
    /// </summary>
    private List<MoveOutcomeEnum> possibleOutcomes = new List<MoveOutcomeEnum>()
    {
        MoveOutcomeEnum.Crit,
        MoveOutcomeEnum.Success,
        MoveOutcomeEnum.Block,
        MoveOutcomeEnum.Miss
    };

    /// <summary>
    /// GetEndSituation returns -1 for the defender unless checkBoth is set, so defender entries are
    /// skipped in OnGetAllMoveCombinations.
    /// </summary>
    private List<MoveRole> moveRoles = new List<MoveRole>()
    {
        MoveRole.attacker,
        MoveRole.defender
    };
    enum MoveRole { attacker, defender };

    private TestFighter testOffender
    {
        get { return testFight.TestOffender; }
    }
    private TestFighter testDeffender
    {
        get { return testFight.TestDeffender; }
    }
    #endregion


    /// <summary>
    /// Storage must be initialized here before OnGetAllMoveCombinations reads its grids.
    /// </summary>
    void Start()
    {
        StorageClient.Initialize();

        CustomLibrary.Init();
        LogClient.Initialize();
        Init();
    }

    private void Init()
    {
        // AddOptions appends to the dropdown's existing options, while the client name list is
        // cleared first.
        clientAnimationMoves.Clear();
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
        foreach (var line in AnimationMoveList.data.FightMovesData)
        {
            options.Add(new Dropdown.OptionData(line.Key, null));
            clientAnimationMoves.Add(line.Key);
        }

        MovesList.AddOptions(options);
        // Distinct removes repeated names so each name counts once in the set differences.
        clientAnimationMoves = clientAnimationMoves.Distinct().ToList();

        // The comparison panel stays hidden until OnGetAllMoveCombinations fills it.
        MissingAnimationsScreen.gameObject.SetActive(false);
    }

    public void OnRagdoll()
    {
        testDeffender.ActivateRigid();
    }

    public void OnPlayMove()
    {
        // Fighters are reset first so the new animation pair starts from the reset state rather
        // than wherever the previous move left them.
        testFight.ResetFighters();

        var currentAnimation = MovesList.options[MovesList.value].text;
        var moveData = AnimationMoveList.data.FightMovesData[currentAnimation];
        
        // A random index below the shorter list's count is valid for both lists, so attacker and
        // defender animations stay paired by position. For example, 3 attacker and 2 defender
        // animations give index 0 or 1, and the third attacker animation is never chosen.
        int minimumAnimationsCount = Mathf.Min(moveData.AttackerAnimations.Count, moveData.DefenderAnimations.Count);
        int combination = Random.Range(0, minimumAnimationsCount);
        string attackerAnimationName = moveData.AttackerAnimations[combination];
        string defenderAnimationName = moveData.DefenderAnimations[combination];
        // The boolean argument differs by role: true for the attacker, false for the defender.
        testOffender.PlayAnimationMove(attackerAnimationName, true);
        testDeffender.PlayAnimationMove(defenderAnimationName, false);

        Debug.LogError(attackerAnimationName + "  " + defenderAnimationName);
    }

    /// <summary>
    /// Coroutine that pulls two transforms toward two calibration transforms over time seconds.
    /// Each frame the calibration pair is shifted so its midpoint lies on the fighters' current
    /// midpoint, and the fighters then move toward that shifted pair.
    /// </summary>
    IEnumerator MatchCalibrationPositions(Transform fighter1, Transform fighter2, Transform calibration1, Transform calibration2, float time)
    {
        float startTime = Time.time;
        while (Time.time - startTime < time)
        {
            // timeRatio runs from 0 up to just under 1. startEndValue is 1 at both ends and 0 at
            // the middle, startValue rises from 0 to 8, and endValue falls from 8 to 0. At ratio
            // 0.5 the values are 0, about 5.66 and about 5.66.
            float timeRatio = (Time.time - startTime) / time;
            float startEndValue = Mathf.Pow(Mathf.Abs(timeRatio - 0.5f) * 2f, 12f);
            float startValue = Mathf.Pow(timeRatio, 0.5f) * 8f;
            float endValue = Mathf.Pow(1 - timeRatio, 0.5f) * 8f;

            Debug.LogError(string.Format("Calibration par - {0}; {1}; {2}; {3}", timeRatio, startEndValue, startValue, endValue));

            var calibration1Position = calibration1.position;
            var calibration2Position = calibration2.position;
            var calibrationCenter = (calibration1Position + calibration2Position) * 0.5f;

            var fighter1Position = fighter1.position;
            var fighter2Position = fighter2.position;
            var fighterCenter = (fighter1Position + fighter2Position) * 0.5f;

            // The fighters' center subtracted from the calibration center gives the offset that
            // moves the calibration midpoint onto the fighters' midpoint.
            calibrationCenter = calibrationCenter - fighterCenter;
            calibration1Position -= calibrationCenter;
            calibration2Position -= calibrationCenter;

            // Each lerp factor is a rate times Time.deltaTime, and Lerp clamps it to 1. Fighter
            // 1's rate is 0 at the start and about 9.24 at the middle (5.66 × 1.5 + 0.75). Fighter
            // 2's rate starts near 5.7 ((0.5 + 8) × 0.67) and falls to about 0.34, so fighter 1
            // moves late and fighter 2 moves early.
            fighter1.position = Vector3.Lerp(fighter1Position, calibration1Position, Time.deltaTime * (startValue * 1.5f + (1 - startEndValue) * 0.75f));
            fighter2.position = Vector3.Lerp(fighter2Position, calibration2Position, Time.deltaTime * (0.5f + endValue) * 0.67f);

            Quaternion calibration1Rotation = calibration1.rotation;
            Quaternion calibration2Rotation = calibration2.rotation;
            // Rotation rates: fighter 1 uses timeRatio to the power 0.25, times 8, which runs from
            // 0 to 8. Fighter 2 uses 0.5 plus timeRatio to the power 0.125, times 4, which runs
            // from 0.5 to 4.5.
            fighter1.rotation = Quaternion.Lerp(fighter1.rotation, calibration1Rotation, Time.deltaTime * Mathf.Pow(startValue / 8f, 0.5f) * 8f);
            fighter2.rotation = Quaternion.Lerp(fighter2.rotation, calibration2Rotation, Time.deltaTime * (0.5f + Mathf.Pow(startValue / 8f, 0.25f) * 4f));
            // Yielding null resumes the loop on the next frame, so the motion spreads over the
            // given duration.
            yield return null;
        }
    }

    void LateUpdate()
    {
    }
    /// <summary>
    /// Finds the fighters' midpoint in parent-local space and the direction from it to the local
    /// origin, then translates each fighter along that direction. Translate with no space argument
    /// applies the vector in each fighter's own local axes.
    /// </summary>
    private void SlideFightersToCenter()
    {
        Vector3 centerPoint = testOffender.transform.localPosition + (testDeffender.transform.localPosition - testOffender.transform.localPosition) / 2f;
        Vector3 directionToCenter = Vector3.zero - centerPoint;
        Vector3 directionToSlide = directionToCenter.normalized;

        // Power grows with the 12th power of the distance, divided by 177147. At distance 3 it
        // equals 3 × slideSpeed, and at 1.5 it is about 0.0007 × slideSpeed, so fighters near the
        // center barely slide.
        float slidingPower = (slideSpeed * Mathf.Pow(directionToCenter.magnitude, 12f) / 177147f);

        testOffender.transform.Translate(directionToSlide * slidingPower * Time.deltaTime);
        testDeffender.transform.Translate(directionToSlide * slidingPower * Time.deltaTime);
    }

    /// <summary>
    /// Shows the selected move's duration with three decimals, so 1.5 shows as 1.500.
    /// </summary>
    public void OnMoveDropdownChanged()
    {
        var currentAnimation = MovesList.options[MovesList.value].text;
        var moveData = AnimationMoveList.data.FightMovesData[currentAnimation];
        animationLength.text = string.Format("{0:0.000}", moveData.MoveDuration);
    }

    public void OnGetAllMoveCombinations()
    {
        serverAnimationMoves.Clear();

        foreach (var situationData in Obravel.Storage.Storage.GetGrid<StorageSituationGsi>().Values)
        {
            // Only moves allowed by both the situation's list and the target's list are
            // considered.
            var movesList = situationData.Value.SituationsAllowedMoveIds.Intersect(situationData.Value.TargetsAllowedMoveIds);
            var fightersStartState = situationData.Value.NameEN;
            foreach (var moveId in movesList)
            {
                var moveData = Obravel.Storage.Storage.GetGrid<StorageMoveGsi>().Get(moveId);
                if(!moveData.Executable)
                {
                    continue;
                }
                var moveName = moveData.NameEN;
                foreach (var outcome in possibleOutcomes)
                {
                    foreach (var role in moveRoles)
                    {
                        // Crit and Success both map to the attacker's success situation, so their
                        // names differ only in the outcome text. The defender role yields -1
                        // because checkBoth is not passed.
                        int endSituationId = GetEndSituation(moveData, outcome, role);
                        // An end id of 33 is replaced by the starting situation's key, so the end
                        // name equals the start name.
                        if(endSituationId == 33)
                        {
                            endSituationId = situationData.Key;
                        }
                        // A negative id means no end situation exists for this outcome and role.
                        if(endSituationId < 0)
                        {
                            continue;
                        }
                        var endSituationData = Obravel.Storage.Storage.GetGrid<StorageSituationGsi>().Get((byte)endSituationId);
                        var fightersEndState = endSituationData.NameEN;
                            // Spaces are removed and the name lowercased. For example, start
                            // "Ground Top", move "Jab", Success and end "Ground Top" give
                            // groundtop_jab_success_groundtop.
                            serverAnimationMoves.Add(string.Format("{0}_{1}_{2}_{3}", fightersStartState, moveName, outcome, fightersEndState).Replace(" ", string.Empty).ToLower());
                    }
                }
            }
        }
        serverAnimationMoves = serverAnimationMoves.Distinct().ToList();

        // Except is a set difference that also drops duplicates. Missing holds server names with
        // no client animation, and unnecessary holds client names the server data never produces.
        var missingAnimations = serverAnimationMoves.Except(clientAnimationMoves).ToList();
        var unnecessaryAnimations = clientAnimationMoves.Except(serverAnimationMoves).ToList();

        Debug.LogError("[MISSING ANIMATION MOVES] - " + missingAnimations.Count);
        foreach (var item in missingAnimations)
        {
            Debug.LogError("[local missing] - " + item);
        }

        Debug.LogError("[MISSING SERVER MOVES] - " + unnecessaryAnimations.Count);
        foreach (var item in unnecessaryAnimations)
        {
            Debug.LogError("[server missing] - " + item);
        }

        // FillRectWithTextElements adds rows to each content without removing earlier rows.
        FillRectWithTextElements(ClientAnimationsScroll, clientAnimationMoves);
        FillRectWithTextElements(ServerAnimationsScroll, serverAnimationMoves);
        FillRectWithTextElements(ClientMissingAnimationsScroll, missingAnimations);
        FillRectWithTextElements(ServerMissingAnimationsScroll, unnecessaryAnimations);

        MissingAnimationsScreen.gameObject.SetActive(true);
    }
    public void OnBackFromAnimationsScreen()
    {
        MissingAnimationsScreen.gameObject.SetActive(false);
    }
    /// <summary>
    /// Stacks one text row per string, starting at y 100 and stepping 35 (30 of height plus a 5
    /// gap); the content height becomes the final y. Three rows sit at 100, 135 and 170, and the
    /// content is 205 tall. Rows are 40 narrower than the scroll rect.
    /// </summary>
    private void FillRectWithTextElements(ScrollRect rect, List<string> texts)
    {
        float yPosition = 100f;
        float fontSize = 30f;
        foreach (var text in texts)
        {
            CreateText(rect.content.transform, 0f, yPosition, new Vector2(rect.GetComponent<RectTransform>().sizeDelta.x - 40f, fontSize), text, 10, Color.black);
            yPosition += fontSize + 5f;
        }
        rect.content.sizeDelta = new Vector2(rect.GetComponent<RectTransform>().sizeDelta.x, yPosition);
    }

    /// <summary>
    /// Creates a text object named after its text under the given parent, with the given position,
    /// size, font size and color, using the built-in Arial font.
    /// </summary>
    private GameObject CreateText(Transform canvas_transform, float x, float y, Vector2 size, string text_to_print, int font_size, Color text_color)
    {
        GameObject UItextGO = new GameObject("Text_" + text_to_print);
        UItextGO.transform.SetParent(canvas_transform);

        UItextGO.transform.localScale = new Vector3(1f, 1f, 1f);   // resetting the scale

        // Adding a RectTransform replaces the plain Transform so the object can take UI layout
        // values.
        RectTransform trans = UItextGO.AddComponent<RectTransform>();
        trans.anchoredPosition = new Vector2(x, y);

        Text text = UItextGO.AddComponent<Text>();
        text.text = text_to_print;
        text.fontSize = font_size;
        text.color = text_color;
        text.rectTransform.sizeDelta = size;
        // Overflow lets text taller than its row spill past it instead of being cut off.
        text.verticalOverflow = VerticalWrapMode.Overflow;

        text.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;

        return UItextGO;
    }

    /// <summary>
    /// Maps an outcome and role to the move's situation change id; Crit and Success read the same
    /// fields. Defender fields are read only when checkBoth is true, so a defender query otherwise
    /// returns -1, as does any outcome not listed.
    /// </summary>
    private int GetEndSituation(StorageMoveGrsi move, MoveOutcomeEnum moveOutcome, MoveRole moveRole, bool checkBoth = false)
    {
        int endSituationId = -1;

        switch (moveOutcome)
        {
            case MoveOutcomeEnum.Crit:
                if (moveRole == MoveRole.attacker)
                {
                    endSituationId = move.SituationChangeSuccessAttackerId;
                }
                else if (checkBoth)
                {
                    endSituationId = move.SituationChangeSuccessDefenderId;
                }
                break;
            case MoveOutcomeEnum.Success:
                if (moveRole == MoveRole.attacker)
                {
                    endSituationId = move.SituationChangeSuccessAttackerId;
                }
                else if (checkBoth)
                {
                    endSituationId = move.SituationChangeSuccessDefenderId;
                }
                break;
            case MoveOutcomeEnum.Miss:
                if (moveRole == MoveRole.attacker)
                {
                    endSituationId = move.SituationChangeMissAttackerId;
                }
                else if (checkBoth)
                {
                    endSituationId = move.SituationChangeMissDefenderId;
                }
                break;
            case MoveOutcomeEnum.Block:
                if (moveRole == MoveRole.attacker)
                {
                    endSituationId = move.SituationChangeBlockAttackerId;
                }
                else if (checkBoth)
                {
                    endSituationId = move.SituationChangeBlockDefenderId;
                }
                break;
        }

        return endSituationId;
    }
}

/// <summary>
/// Composites an overlay onto the center of a background into a new ARGB32 texture without mipmaps;
/// the input textures are only read.
/// </summary>
public static class TextureCombiner
{
    public static Texture2D CombineTextures(Texture2D background, Texture2D overlay)
    {
        var format = TextureFormat.ARGB32;
        var newTex = new Texture2D(background.width, background.height, format, false);

        // Integer division centers the overlay: a 256-wide background and a 100-wide overlay give
        // an x offset of 78.
        var offset = new Vector2((newTex.width - overlay.width) / 2, (newTex.height - overlay.height) / 2);

        newTex.SetPixels(background.GetPixels());

        for (int i = 0; i < overlay.height; i++)
        {
            for (int j = 0; j < overlay.width; j++)
            {
                var newColor = overlay.GetPixel(j, i);
                // Fully transparent pixels would leave the background unchanged, so they are
                // skipped.
                if (newColor.a == 0)
                {
                    continue;
                }
                // Over blending with premultiplied color gives background × (1 − a) + overlay × a,
                // and the alpha becomes background alpha × (1 − a) + a. Half-transparent red over
                // white gives (1, 0.5, 0.5, 1).
                var premul = new Color(newColor.r * newColor.a, newColor.g * newColor.a, newColor.b * newColor.a, newColor.a);
                var lastColor = newTex.GetPixel((int)(j + offset.x), (int)(i + offset.y)) * (1 - premul.a);
                newTex.SetPixel((int)(j + offset.x), (int)(i + offset.y), lastColor + premul);
            }
        }

        // Apply uploads the pixel edits to the GPU; until then the texture does not show them.
        newTex.Apply();
        return newTex;
    }

    /// <summary>
    /// Same blending as CombineTextures, run as a coroutine that pauses between batches of rows and
    /// passes the result to callback instead of returning it.
    /// </summary>
    public static IEnumerator CombineTexturesEnumerator(Texture2D background, Texture2D overlay, System.Action<Texture2D> callback)
    {
        var format = TextureFormat.ARGB32;
        var newTex = new Texture2D(background.width, background.height, format, false);

        var offset = new Vector2((newTex.width - overlay.width) / 2, (newTex.height - overlay.height) / 2);

        newTex.SetPixels(background.GetPixels());

        for (int i = 0; i < overlay.height; i++)
        {
            for (int j = 0; j < overlay.width; j++)
            {
                var newColor = overlay.GetPixel(j, i);
                if (newColor.a == 0)
                {
                    continue;
                }
                var premul = new Color(newColor.r * newColor.a, newColor.g * newColor.a, newColor.b * newColor.a, newColor.a);
                var lastColor = newTex.GetPixel((int)(j + offset.x), (int)(i + offset.y)) * (1 - premul.a);
                newTex.SetPixel((int)(j + offset.x), (int)(i + offset.y), lastColor + premul);
            }

            // Pauses about every overlay.height / 24 rows, so the work spans roughly 24 frames;
            // 480 rows pause every 20 rows. Max(1, …) avoids modulo by zero for overlays under 24
            // rows, which then pause after every row.
            if (i % Mathf.Max(1, overlay.height / 24) == 0)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        newTex.Apply();
        // With a null callback the texture is still built but not passed on.
        if (callback != null)
        {
            callback(newTex);
        }
    }
}
