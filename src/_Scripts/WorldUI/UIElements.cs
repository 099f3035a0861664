/// <summary>
/// A class containing all UI elements to be interacted with via script
/// var Elements = new UIElements();
/// </summary>
public class UIElements
{
    /// <summary> /// Display of who this fighter faces and some of his skills /// </summary>
    [System.Serializable]
    public class FightVersus
    {
        #region Unity Variables /// NGUI UI Elements
        /// <summary>
        /// This portrait is a UITexture, unlike the UISprite portraits in Training and
        /// FightFighter. A UITexture draws one standalone texture, while a UISprite draws a named
        /// region of an NGUI atlas, so code filling this one assigns a Texture rather than a sprite
        /// name.
        /// </summary>
        [UnityEngine.SerializeField] private UITexture portrait;
        /// <summary>
        /// Each field is private but marked SerializeField, so Unity serializes it and shows it in
        /// the Inspector, where the scene's widget is dragged in. An unassigned slot stays null,
        /// its accessor returns null, and writing text through it throws a NullReferenceException.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel fighterName;
        [UnityEngine.SerializeField] private UILabel fighterRecords;
        [UnityEngine.SerializeField] private UILabel fighterSkillpoints;

        /// <summary>
        /// Age, weight and height sit in their own group, apart from the name, record and skill
        /// point labels above. They are referenced the same way and are read only through their
        /// matching accessors.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel fighterAge;
        [UnityEngine.SerializeField] private UILabel fighterWeight;
        [UnityEngine.SerializeField] private UILabel fighterHeight;

        /// <summary>
        /// The three finish labels for KO/TKO, submission and decision follow the same Inspector
        /// assignment rule as every other field here.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel fighterKoTko;
        [UnityEngine.SerializeField] private UILabel fighterSubmission;
        [UnityEngine.SerializeField] private UILabel fighterDecision;
        #endregion

        #region Assessors
        /// <summary>
        /// The accessors are get-only, so callers can change what a widget shows but cannot replace
        /// the widget reference, which stays whatever the Inspector assigned.
        /// </summary>
        public UITexture Portrait { get { return portrait; } }
        public UILabel FighterName { get { return fighterName; } }
        public UILabel FighterRecords { get { return fighterRecords; } }
        public UILabel FighterSkillpoints { get { return fighterSkillpoints; } }

        public UILabel FighterAge { get { return fighterAge; } }
        public UILabel FighterWeight { get { return fighterWeight; } }
        public UILabel FighterHeight { get { return fighterHeight; } }

        public UILabel FighterKoTko { get { return fighterKoTko; } }
        public UILabel FighterSubmission { get { return fighterSubmission; } }
        public UILabel FighterDecision { get { return fighterDecision; } }
        #endregion
    }

    /// <summary> /// The difficulty choices of the Fight Selection Screen /// </summary>
    [System.Serializable]
    public class Difficulty
    {
        #region Unity Variables /// <summary> /// NGUI UI Elements /// </summary>
        /// <summary>
        /// None of the six references are filled or updated inside this class, so the text and
        /// icons shown come only from what other code writes through the accessors.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel difficultyLabel;
        [UnityEngine.SerializeField] private UILabel goldReward;
        [UnityEngine.SerializeField] private UILabel tokenReward;
        [UnityEngine.SerializeField] private UILabel cost;
        /// <summary>
        /// rewardSprite and costSprite are UISprites, so the icon they show is changed by setting
        /// spriteName on the returned object, not by replacing the reference.
        /// </summary>
        [UnityEngine.SerializeField] private UISprite rewardSprite;
        [UnityEngine.SerializeField] private UISprite costSprite;
        #endregion

        #region Accessors
        /// <summary>
        /// Read-only accessors, like the other groups: each returns the serialized reference
        /// itself, or null when the Inspector slot was left empty.
        /// </summary>
        public UILabel DifficultyLabel { get { return difficultyLabel; } }
        public UILabel GoldReward { get { return goldReward; } }
        public UILabel TokenReward { get { return tokenReward; } }
        public UILabel Cost { get { return cost; } }
        public UISprite RewardSprite { get { return rewardSprite; } }
        public UISprite CostSprite { get { return costSprite; } }
        #endregion
    }

    /// <summary> /// General Fighter Information on in Fighter Management Screen /// </summary>
    [System.Serializable]
    public class FighterInformation
    {
        #region Unity Variables /// NGUI UI Elements
        /// <summary>
        /// The name and weight class labels open a group of twenty Inspector-assigned widgets that
        /// cover record, skill points, origin, personal data and finish statistics.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel nameLabel;
        [UnityEngine.SerializeField] private UILabel weightClassLabel;

        [UnityEngine.SerializeField] private UILabel winLabel;
        [UnityEngine.SerializeField] private UILabel lossLabel;
        [UnityEngine.SerializeField] private UILabel drawLabel;

        [UnityEngine.SerializeField] private UILabel skillPointsLabel;
        /// <summary>
        /// skillPointsValue is a UIProgressBar rather than a label. NGUI progress bars take a value
        /// from 0 to 1, so a skill point total must be scaled into that range before it is
        /// assigned.
        /// </summary>
        [UnityEngine.SerializeField] private UIProgressBar skillPointsValue;

        /// <summary>
        /// fromIcon is the only field in UIElements whose accessor also has a setter, so its
        /// reference can be replaced at runtime.
        /// </summary>
        [UnityEngine.SerializeField] private UISprite fromIcon;

        [UnityEngine.SerializeField] private UILabel cityLabel;
        [UnityEngine.SerializeField] private UILabel ageLabel;
        [UnityEngine.SerializeField] private UILabel heightLabel;
        [UnityEngine.SerializeField] private UILabel weightLabel;

        [UnityEngine.SerializeField] private UILabel associationLabel;

        /// <summary>
        /// winsProgressBar takes a 0 to 1 value like skillPointsValue, while winsLabel beside it
        /// carries the text, so both must be updated together to stay consistent.
        /// </summary>
        [UnityEngine.SerializeField] private UIProgressBar winsProgressBar;
        [UnityEngine.SerializeField] private UILabel winsLabel;
        [UnityEngine.SerializeField] private UILabel kotkoPercentageLabel;
        [UnityEngine.SerializeField] private UILabel subPercentageLabel;
        [UnityEngine.SerializeField] private UILabel decPercentageLabel;
        #endregion

        #region Accessors
        /// <summary>
        /// FromIcon's setter overwrites the Inspector-assigned sprite for this instance only.
        /// Setting null makes later reads return null.
        /// </summary>
        public UISprite FromIcon { get { return fromIcon; } set { fromIcon = value; } }

        public UILabel CityLabel { get { return cityLabel; } }
        public UILabel AgeLabel { get { return ageLabel; } }
        public UILabel HeightLabel { get { return heightLabel; } }
        public UILabel WeightLabel { get { return weightLabel; } }

        public UILabel AssociationLabel { get { return associationLabel; } }

        public UIProgressBar WinsProgressBar { get { return winsProgressBar; } }
        public UILabel WinsLabel { get { return winsLabel; } }
        public UILabel KotkoPercentageLabel { get { return kotkoPercentageLabel; } }
        public UILabel SubPercentageLabel { get { return subPercentageLabel; } }
        public UILabel DecPercentageLabel { get { return decPercentageLabel; } }

        public UILabel NameLabel { get { return nameLabel; } }
        public UILabel WeightClassLabel { get { return weightClassLabel; } }
        public UILabel WinLabel { get { return winLabel; } }
        public UILabel LossLabel { get { return lossLabel; } }
        public UILabel DrawLabel { get { return drawLabel; } }
        public UILabel SkillPointsLabel { get { return skillPointsLabel; } }
        public UIProgressBar SkillPointsValue { get { return skillPointsValue; } }
        #endregion
    }

    /// <summary> /// List Items for display of Fighters Condition, Agility, Strength, & Health /// </summary>
    [System.Serializable]
    public class FighterSkills
    {
        #region Unity Variables /// NGUI UI Elements
        /// <summary>
        /// HideInInspector keeps these public fields serialized but hides them from the Inspector,
        /// so they cannot be wired there. Nothing in UIElements assigns them, so other code must
        /// set them before they are read.
        /// </summary>
        [UnityEngine.HideInInspector]
        public SkillsListItem conditionItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem agilityItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem strengthItem;
        /// <summary>
        /// These four items name the same attributes as the condition, agility, strength and health
        /// labels in StaffDetails.
        /// </summary>
        [UnityEngine.HideInInspector]
        public SkillsListItem healthItem;
        #endregion
    }

    /// <summary> /// List Items for display of Fighters different Skills /// </summary>
    [System.Serializable]
    public class Skills
    {
        #region Unity Variables /// NGUI UI Elements
        /// <summary>
        /// Skills holds fourteen SkillsListItem fields: nine in this first group, then five defense
        /// items after the blank line. Like FighterSkills, none of them is assigned inside this
        /// class.
        /// </summary>
        [UnityEngine.HideInInspector]
        public SkillsListItem punchesItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem elbowsItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem kneesItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem kicksItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem advancedKicksItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem submissionItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem takedownItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem clinchWorkItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem groundGrapplingItem;

        /// <summary>
        /// The five defense items match the five defense labels in StaffDetails by name.
        /// </summary>
        [UnityEngine.HideInInspector]
        public SkillsListItem strikeDefenseItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem kickDefenseItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem kneeDefenseItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem takeDownDefenseItem;
        [UnityEngine.HideInInspector]
        public SkillsListItem submissionDefenseItem;
        
        /// <summary>
        /// skillsControlls and gymSkillsControlls are GameObject arrays filled in the Inspector.
        /// Their length and element order come only from the scene, and nothing here links an
        /// element to a particular skill item, so code that indexes them depends on that scene
        /// order.
        /// </summary>
        [UnityEngine.SerializeField] private UnityEngine.GameObject[] skillsControlls;
        [UnityEngine.SerializeField] private UnityEngine.GameObject[] gymSkillsControlls;
        [UnityEngine.SerializeField] private UILabel totalSkillPointsLabel;
        #endregion

        #region Accessors
        /// <summary>
        /// These accessors return the arrays themselves, not copies, so a caller that writes an
        /// element changes the serialized array that every other reader sees.
        /// </summary>
        public UnityEngine.GameObject[] SkillsControlls { get { return skillsControlls; } }
        public UnityEngine.GameObject[] GymSkillsControlls { get { return gymSkillsControlls; } }
        public UILabel TotalSkillPointsLabel { get { return totalSkillPointsLabel; } }
        #endregion
    }

    /// <summary> /// Information of the Trainer Currently Selected /// </summary>
    [System.Serializable]
    public class Training
    {
        #region Unity Variables /// NGUI UI Elements
        /// <summary>
        /// The portrait here is a UISprite, so it is set by sprite name from an atlas, unlike the
        /// UITexture portrait in FightVersus.
        /// </summary>
        [UnityEngine.SerializeField] private UISprite portrait;
        /// <summary>
        /// Training is a plain serializable class rather than a UnityEngine.Object, so a field
        /// called name hides no inherited member. The same holds in FightFighter and StaffDetails.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel name;
        [UnityEngine.SerializeField] private UILabel discipline;
        [UnityEngine.SerializeField] private UILabel tier;
        [UnityEngine.SerializeField] private UILabel efficiency;
        #endregion

        #region Accessors
        /// <summary>
        /// Get-only, like the rest: the five trainer widgets are fixed by the Inspector, and only
        /// their contents change through these references.
        /// </summary>
        public UISprite Portrait { get { return portrait; } }
        public UILabel Name { get { return name; } }
        public UILabel Discipline { get { return discipline; } }
        public UILabel Tier { get { return tier; } }
        public UILabel Efficiency { get { return efficiency; } }
        #endregion
    }

    /// <summary> /// For A Fighter involved in a Fight displays information that the user would cared to know /// </summary>
    [System.Serializable]
    public class FightFighter
    {
        #region Unity Variables /// NGUI UI Elements
        /// <summary>
        /// FightFighter uses a UISprite for both portrait and origin, so both images are chosen by
        /// sprite name.
        /// </summary>
        [UnityEngine.SerializeField] private UISprite portrait;
        [UnityEngine.SerializeField] private UILabel name;
        [UnityEngine.SerializeField] private UILabel association;
        [UnityEngine.SerializeField] private UISprite from;
        /// <summary>
        /// Each finish method has a plain label followed by a matching Percentage label, and the
        /// same pattern repeats for sub and dec. Updating one without its partner leaves the two
        /// showing different data.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel kotko;
        [UnityEngine.SerializeField] private UILabel kotkoPercentage;
        [UnityEngine.SerializeField] private UILabel sub;
        [UnityEngine.SerializeField] private UILabel subPercentage;
        [UnityEngine.SerializeField] private UILabel dec;
        [UnityEngine.SerializeField] private UILabel decPercentage;
        /// <summary>
        /// winsPercentage and record stand apart from the three finish pairs and are updated
        /// through their own accessors.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel winsPercentage;
        [UnityEngine.SerializeField] private UILabel record;
        #endregion

        #region Accessors
        public UISprite Portrait { get { return portrait; } }
        public UILabel Name { get { return name; } }
        public UILabel Association { get { return association; } }
        public UISprite From { get { return from; } }
        public UILabel Kotko { get { return kotko; } }
        public UILabel KotkoPercentage { get { return kotkoPercentage; } }
        public UILabel Sub { get { return sub; } }
        public UILabel SubPercentage { get { return subPercentage; } }
        public UILabel Dec { get { return dec; } }
        public UILabel DecPercentage { get { return decPercentage; } }
        public UILabel WinsPercentage { get { return winsPercentage; } }
        public UILabel Record { get { return record; } }
        #endregion
    }

    /// <summary> /// Top Navigation Menu of user reference /// </summary>
    [System.Serializable]
    public class TopNav
    {
        #region Unity Variables /// NGUI UI Elements
        /// <summary>
        /// TopNav holds six labels and no sprites or bars, so everything it shows is text written
        /// through the accessors below.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel tokenLabel;
        [UnityEngine.SerializeField] private UILabel goldLabel;
        [UnityEngine.SerializeField] private UILabel popularityLabel;
        [UnityEngine.SerializeField] private UILabel membersLabel;
        [UnityEngine.SerializeField] private UILabel happinessLabel;
        [UnityEngine.SerializeField] private UILabel trophiesLabel;
        #endregion

        #region Accessors
        /// <summary>
        /// Each accessor returns the label the Inspector assigned, or null if that slot was left
        /// empty.
        /// </summary>
        public UILabel TokenLabel { get { return tokenLabel; } }
        public UILabel GoldLabel { get { return goldLabel; } }
        public UILabel PopularityLabel { get { return popularityLabel; } }
        public UILabel MembersLabel { get { return membersLabel; } }
        public UILabel HappinessLabel { get { return happinessLabel; } }
        public UILabel TrophiesLabel { get { return trophiesLabel; } }
        #endregion
    }

    /// <summary> /// Detailed information of a staff member /// </summary>
    [System.Serializable]
    public class StaffDetails
    {
        #region Unity Variables /// NGUI UI Elements
        /// <summary>
        /// StaffDetails has twenty-five labels: category, token increase and name, then fourteen
        /// skills, four attributes, efficiency and three cost labels.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel category;
        [UnityEngine.SerializeField] private UILabel tokenIncrease;
        [UnityEngine.SerializeField] private UILabel name;
        /// <summary>
        /// These fourteen skill labels, from punches to submissionDefense, name the same skills as
        /// the SkillsListItem fields in Skills, but in a different order. Here clinch work and
        /// ground grappling come before take down and submission, so pairing the two sets by
        /// position instead of by name would mismatch them.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel punches;
        [UnityEngine.SerializeField] private UILabel elbows;
        [UnityEngine.SerializeField] private UILabel knees;
        [UnityEngine.SerializeField] private UILabel kicks;
        [UnityEngine.SerializeField] private UILabel advancedKicks;
        [UnityEngine.SerializeField] private UILabel clinchWork;
        [UnityEngine.SerializeField] private UILabel groundGrappling;
        [UnityEngine.SerializeField] private UILabel takeDown;
        [UnityEngine.SerializeField] private UILabel submission;
        [UnityEngine.SerializeField] private UILabel strikeDefense;
        [UnityEngine.SerializeField] private UILabel kickDefense;
        [UnityEngine.SerializeField] private UILabel kneeDefense;
        [UnityEngine.SerializeField] private UILabel takeDownDefense;
        [UnityEngine.SerializeField] private UILabel submissionDefense;
        /// <summary>
        /// condition, agility, strength and health match the four items of FighterSkills.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel condition;
        [UnityEngine.SerializeField] private UILabel agility;
        [UnityEngine.SerializeField] private UILabel strength;
        [UnityEngine.SerializeField] private UILabel health;
        [UnityEngine.SerializeField] private UILabel efficiency;
        /// <summary>
        /// trainingCost, costGold and costTokens are three separate labels, so a cost shown in both
        /// gold and tokens needs each one written on its own.
        /// </summary>
        [UnityEngine.SerializeField] private UILabel trainingCost;
        [UnityEngine.SerializeField] private UILabel costGold;
        [UnityEngine.SerializeField] private UILabel costTokens;
        #endregion

        #region Accessors
        /// <summary>
        /// All twenty-five accessors are get-only and return the serialized labels directly, so a
        /// missing Inspector assignment shows up as null only when a caller uses it.
        /// </summary>
        public UILabel Category { get { return category; } }
        public UILabel TokenIncrease { get { return tokenIncrease; } }
        public UILabel Name { get { return name; } }
        public UILabel Punches { get { return punches; } }
        public UILabel Elbows { get { return elbows; } }
        public UILabel Knees { get { return knees; } }
        public UILabel Kicks { get { return kicks; } }
        public UILabel AdvancedKicks { get { return advancedKicks; } }
        public UILabel ClinchWork { get { return clinchWork; } }
        public UILabel GroundGrappling { get { return groundGrappling; } }
        public UILabel TakeDown { get { return takeDown; } }
        public UILabel Submission { get { return submission; } }
        public UILabel StrikeDefense { get { return strikeDefense; } }
        public UILabel KickDefense { get { return kickDefense; } }
        public UILabel KneeDefense { get { return kneeDefense; } }
        public UILabel TakeDownDefense { get { return takeDownDefense; } }
        public UILabel SubmissionDefense { get { return submissionDefense; } }
        public UILabel Condition { get { return condition; } }
        public UILabel Agility { get { return agility; } }
        public UILabel Strength { get { return strength; } }
        public UILabel Health { get { return health; } }
        public UILabel Efficiency { get { return efficiency; } }
        public UILabel TrainingCost { get { return trainingCost; } }
        public UILabel CostGold { get { return costGold; } }
        public UILabel CostTokens { get { return costTokens; } }
        #endregion
    }

}
