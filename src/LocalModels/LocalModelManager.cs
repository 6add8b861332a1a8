/*
 * Holds one lazily created instance of each table model and hands it out through a matching
 * getter. The constructor leaves every field null. The first call to a getter builds that model,
 * which builds its own impl in a field initializer, and later calls on the same manager return the
 * stored object. Nothing in the class clears a field, so a model lives as long as the manager that
 * created it. Separate LocalModelManager instances keep separate models, so callers share tables
 * only if they share the manager.
 */
namespace LocalModels
{
    using LocalModels.Model;
    using LocalModels.ModelImpl;
    
    public class LocalModelManager
    {
        /// <summary>
        /// Cache for GetTurntable_randomModelInstance. Like every field below it, it starts null
        /// and is assigned only inside its own getter.
        /// </summary>
        private Turntable_randomModel Turntable_randomModelInstance;

		private SceneColor_triggerModel SceneColor_triggerModelInstance;

		private Props_DetailsModel Props_DetailsModelInstance;

		private Box_Sheet1Model Box_Sheet1ModelInstance;

		private FunOpen_Sheet1Model FunOpen_Sheet1ModelInstance;

		private LevelBox_LevelBoxModel LevelBox_LevelBoxModelInstance;

		private Reward_CombosChestModel Reward_CombosChestModelInstance;

		private Cannon_levelModel Cannon_levelModelInstance;

		private Item_AwardModel Item_AwardModelInstance;

		private Cannon_waveModel Cannon_waveModelInstance;

		private Ladder_RewardModel Ladder_RewardModelInstance;

		private SceneColor_planModel SceneColor_planModelInstance;

		private Cannon_chapterModel Cannon_chapterModelInstance;

		private Timegift_configModel Timegift_configModelInstance;

		private Ladder_WeightModel Ladder_WeightModelInstance;

		private Turntable_tableModel Turntable_tableModelInstance;

		private Reward_ChallengeModel Reward_ChallengeModelInstance;

		private Shop_RewardModel Shop_RewardModelInstance;

		private Reward_AwardModel Reward_AwardModelInstance;

		private Role_skill_SpecialModel Role_skill_SpecialModelInstance;

		private ADBoard_sheetModel ADBoard_sheetModelInstance;

		private Chest_ChestModel Chest_ChestModelInstance;

		private Timegift_TimeModel Timegift_TimeModelInstance;

		private Chest_RewardModel Chest_RewardModelInstance;

		private Cannon_rushModel Cannon_rushModelInstance;

		private Role_LevelUPModel Role_LevelUPModelInstance;

		private Role_skill_NormalModel Role_skill_NormalModelInstance;

		private Shop_ConfigModel Shop_ConfigModelInstance;

		private Reward_Challenge_progressModel Reward_Challenge_progressModelInstance;

		private Cannon_configModel Cannon_configModelInstance;

		private Cannon_wave2Model Cannon_wave2ModelInstance;

		private Gift_Sheet1Model Gift_Sheet1ModelInstance;

		private Role_RoleModel Role_RoleModelInstance;

		private Shop_PointModel Shop_PointModelInstance;

		private Ladder_LadderModel Ladder_LadderModelInstance;

		private Reward_DailyModel Reward_DailyModelInstance;

		private Language_ComparisonTableModel Language_ComparisonTableModelInstance;

		private Reward_TaskModel Reward_TaskModelInstance;

		private FBName_Sheet1Model FBName_Sheet1ModelInstance;

		private RandItemIDs_Sheet1Model RandItemIDs_Sheet1ModelInstance;

		private Reward_LoginModel Reward_LoginModelInstance;

		private Theme_sheetModel Theme_sheetModelInstance;


        /// <summary>
        /// Does no work, so creating the manager constructs no model; each table is built on demand
        /// by its getter.
        /// </summary>
        public LocalModelManager()
        {
        }

        /// <summary>
        /// Returns the cached Turntable_randomModel, creating it on the first call; every later
        /// call on this manager yields the same object.
        /// </summary>
        public Turntable_randomModel GetTurntable_randomModelInstance()
        {
            // This branch is taken on the first call and skipped afterwards, because no code here
            // sets the field back to null.
            if (Turntable_randomModelInstance == null)
            {
                // Constructing the model also runs its field initializer, so the table's impl
                // comes into existence at this point and not earlier.
                Turntable_randomModelInstance = new Turntable_randomModel();
            }

            // Callers receive the shared reference, not a copy, so every holder of this manager
            // works with the same model object.
            return Turntable_randomModelInstance;
        }

        /// <summary>
        /// Same lazy pattern: SceneColor_triggerModel is constructed only when first requested,
        /// then reused.
        /// </summary>
        public SceneColor_triggerModel GetSceneColor_triggerModelInstance()
        {
            if (SceneColor_triggerModelInstance == null)
            {
                SceneColor_triggerModelInstance = new SceneColor_triggerModel();
            }

            return SceneColor_triggerModelInstance;
        }

        /// <summary>
        /// Creates a Props_DetailsModel on first use, which also constructs its
        /// Props_DetailsModelImpl through a field initializer; later calls return that same pair.
        /// </summary>
        public Props_DetailsModel GetProps_DetailsModelInstance()
        {
            if (Props_DetailsModelInstance == null)
            {
                Props_DetailsModelInstance = new Props_DetailsModel();
            }

            return Props_DetailsModelInstance;
        }

        /// <summary>
        /// Box_Sheet1Model lookups by id and full-list reads both forward to the impl built here on
        /// the first call.
        /// </summary>
        public Box_Sheet1Model GetBox_Sheet1ModelInstance()
        {
            if (Box_Sheet1ModelInstance == null)
            {
                Box_Sheet1ModelInstance = new Box_Sheet1Model();
            }

            return Box_Sheet1ModelInstance;
        }

        /// <summary>
        /// Returns the FunOpen_Sheet1Model; callers get the same instance each time, so anything
        /// reached through it is shared across callers of this manager.
        /// </summary>
        public FunOpen_Sheet1Model GetFunOpen_Sheet1ModelInstance()
        {
            if (FunOpen_Sheet1ModelInstance == null)
            {
                FunOpen_Sheet1ModelInstance = new FunOpen_Sheet1Model();
            }

            return FunOpen_Sheet1ModelInstance;
        }

        /// <summary>
        /// Lazily builds LevelBox_LevelBoxModel; until this runs, its LevelBox_LevelBoxModelImpl
        /// does not exist.
        /// </summary>
        public LevelBox_LevelBoxModel GetLevelBox_LevelBoxModelInstance()
        {
            if (LevelBox_LevelBoxModelInstance == null)
            {
                LevelBox_LevelBoxModelInstance = new LevelBox_LevelBoxModel();
            }

            return LevelBox_LevelBoxModelInstance;
        }

        /// <summary>
        /// The first call constructs Reward_CombosChestModel; subsequent calls skip the constructor
        /// and return the stored reference.
        /// </summary>
        public Reward_CombosChestModel GetReward_CombosChestModelInstance()
        {
            if (Reward_CombosChestModelInstance == null)
            {
                Reward_CombosChestModelInstance = new Reward_CombosChestModel();
            }

            return Reward_CombosChestModelInstance;
        }

        /// <summary>
        /// Returns the single Cannon_levelModel for this manager, built on demand.
        /// </summary>
        public Cannon_levelModel GetCannon_levelModelInstance()
        {
            if (Cannon_levelModelInstance == null)
            {
                Cannon_levelModelInstance = new Cannon_levelModel();
            }

            return Cannon_levelModelInstance;
        }

        /// <summary>
        /// Item_AwardModel is created once per manager; the null check below is what stops later
        /// calls from building another.
        /// </summary>
        public Item_AwardModel GetItem_AwardModelInstance()
        {
            if (Item_AwardModelInstance == null)
            {
                Item_AwardModelInstance = new Item_AwardModel();
            }

            return Item_AwardModelInstance;
        }

        /// <summary>
        /// Cannon_waveModel and Cannon_wave2Model are cached in separate fields, so requesting one
        /// never creates the other.
        /// </summary>
        public Cannon_waveModel GetCannon_waveModelInstance()
        {
            if (Cannon_waveModelInstance == null)
            {
                Cannon_waveModelInstance = new Cannon_waveModel();
            }

            return Cannon_waveModelInstance;
        }

        /// <summary>
        /// Returns Ladder_RewardModel, constructing it and its impl the first time.
        /// </summary>
        public Ladder_RewardModel GetLadder_RewardModelInstance()
        {
            if (Ladder_RewardModelInstance == null)
            {
                Ladder_RewardModelInstance = new Ladder_RewardModel();
            }

            return Ladder_RewardModelInstance;
        }

        /// <summary>
        /// Creates SceneColor_planModel lazily and caches it for the manager's lifetime.
        /// </summary>
        public SceneColor_planModel GetSceneColor_planModelInstance()
        {
            if (SceneColor_planModelInstance == null)
            {
                SceneColor_planModelInstance = new SceneColor_planModel();
            }

            return SceneColor_planModelInstance;
        }

        /// <summary>
        /// Builds Cannon_chapterModel on demand; the same object is returned to every caller
        /// afterwards.
        /// </summary>
        public Cannon_chapterModel GetCannon_chapterModelInstance()
        {
            if (Cannon_chapterModelInstance == null)
            {
                Cannon_chapterModelInstance = new Cannon_chapterModel();
            }

            return Cannon_chapterModelInstance;
        }

        /// <summary>
        /// Lazy getter for Timegift_configModel: it constructs the model on the first request and
        /// returns the cached instance after that.
        /// </summary>
        public Timegift_configModel GetTimegift_configModelInstance()
        {
            if (Timegift_configModelInstance == null)
            {
                Timegift_configModelInstance = new Timegift_configModel();
            }

            return Timegift_configModelInstance;
        }

        /// <summary>
        /// Ladder_WeightModel is built on first access and then reused.
        /// </summary>
        public Ladder_WeightModel GetLadder_WeightModelInstance()
        {
            if (Ladder_WeightModelInstance == null)
            {
                Ladder_WeightModelInstance = new Ladder_WeightModel();
            }

            return Ladder_WeightModelInstance;
        }

        /// <summary>
        /// Returns the cached Turntable_tableModel, which is independent of the
        /// Turntable_randomModel field.
        /// </summary>
        public Turntable_tableModel GetTurntable_tableModelInstance()
        {
            if (Turntable_tableModelInstance == null)
            {
                Turntable_tableModelInstance = new Turntable_tableModel();
            }

            return Turntable_tableModelInstance;
        }

        /// <summary>
        /// Builds Reward_ChallengeModel once; Reward_Challenge_progressModel has its own field and
        /// getter.
        /// </summary>
        public Reward_ChallengeModel GetReward_ChallengeModelInstance()
        {
            if (Reward_ChallengeModelInstance == null)
            {
                Reward_ChallengeModelInstance = new Reward_ChallengeModel();
            }

            return Reward_ChallengeModelInstance;
        }

        /// <summary>
        /// Shop_RewardModel is created on the first call and kept.
        /// </summary>
        public Shop_RewardModel GetShop_RewardModelInstance()
        {
            if (Shop_RewardModelInstance == null)
            {
                Shop_RewardModelInstance = new Shop_RewardModel();
            }

            return Shop_RewardModelInstance;
        }

        /// <summary>
        /// Reward_AwardModel is separate from Item_AwardModel; each getter fills only its own
        /// field.
        /// </summary>
        public Reward_AwardModel GetReward_AwardModelInstance()
        {
            if (Reward_AwardModelInstance == null)
            {
                Reward_AwardModelInstance = new Reward_AwardModel();
            }

            return Reward_AwardModelInstance;
        }

        /// <summary>
        /// Creates Role_skill_SpecialModel on the first request, then returns the same reference.
        /// </summary>
        public Role_skill_SpecialModel GetRole_skill_SpecialModelInstance()
        {
            if (Role_skill_SpecialModelInstance == null)
            {
                Role_skill_SpecialModelInstance = new Role_skill_SpecialModel();
            }

            return Role_skill_SpecialModelInstance;
        }

        /// <summary>
        /// The first call constructs ADBoard_sheetModel together with its ADBoard_sheetModelImpl.
        /// </summary>
        public ADBoard_sheetModel GetADBoard_sheetModelInstance()
        {
            if (ADBoard_sheetModelInstance == null)
            {
                ADBoard_sheetModelInstance = new ADBoard_sheetModel();
            }

            return ADBoard_sheetModelInstance;
        }

        /// <summary>
        /// Returns the single Chest_ChestModel for this manager.
        /// </summary>
        public Chest_ChestModel GetChest_ChestModelInstance()
        {
            if (Chest_ChestModelInstance == null)
            {
                Chest_ChestModelInstance = new Chest_ChestModel();
            }

            return Chest_ChestModelInstance;
        }

        /// <summary>
        /// Timegift_TimeModel is cached apart from Timegift_configModel, so each one is built only
        /// when its own getter is called.
        /// </summary>
        public Timegift_TimeModel GetTimegift_TimeModelInstance()
        {
            if (Timegift_TimeModelInstance == null)
            {
                Timegift_TimeModelInstance = new Timegift_TimeModel();
            }

            return Timegift_TimeModelInstance;
        }

        /// <summary>
        /// Lazily creates Chest_RewardModel; its id lookups go through the impl created alongside
        /// it.
        /// </summary>
        public Chest_RewardModel GetChest_RewardModelInstance()
        {
            if (Chest_RewardModelInstance == null)
            {
                Chest_RewardModelInstance = new Chest_RewardModel();
            }

            return Chest_RewardModelInstance;
        }

        /// <summary>
        /// Cannon_rushModel is built on demand and reused.
        /// </summary>
        public Cannon_rushModel GetCannon_rushModelInstance()
        {
            if (Cannon_rushModelInstance == null)
            {
                Cannon_rushModelInstance = new Cannon_rushModel();
            }

            return Cannon_rushModelInstance;
        }

        /// <summary>
        /// Role_LevelUPModel is constructed once, on the first call to this getter.
        /// </summary>
        public Role_LevelUPModel GetRole_LevelUPModelInstance()
        {
            if (Role_LevelUPModelInstance == null)
            {
                Role_LevelUPModelInstance = new Role_LevelUPModel();
            }

            return Role_LevelUPModelInstance;
        }

        /// <summary>
        /// Returns Role_skill_NormalModel, creating it the first time.
        /// </summary>
        public Role_skill_NormalModel GetRole_skill_NormalModelInstance()
        {
            if (Role_skill_NormalModelInstance == null)
            {
                Role_skill_NormalModelInstance = new Role_skill_NormalModel();
            }

            return Role_skill_NormalModelInstance;
        }

        /// <summary>
        /// Shop_ConfigModel is instantiated lazily and cached.
        /// </summary>
        public Shop_ConfigModel GetShop_ConfigModelInstance()
        {
            if (Shop_ConfigModelInstance == null)
            {
                Shop_ConfigModelInstance = new Shop_ConfigModel();
            }

            return Shop_ConfigModelInstance;
        }

        /// <summary>
        /// Creates Reward_Challenge_progressModel on first use; its impl is built in the same step.
        /// </summary>
        public Reward_Challenge_progressModel GetReward_Challenge_progressModelInstance()
        {
            if (Reward_Challenge_progressModelInstance == null)
            {
                Reward_Challenge_progressModelInstance = new Reward_Challenge_progressModel();
            }

            return Reward_Challenge_progressModelInstance;
        }

        /// <summary>
        /// Cannon_configModel has one instance per manager, built when it is first asked for.
        /// </summary>
        public Cannon_configModel GetCannon_configModelInstance()
        {
            if (Cannon_configModelInstance == null)
            {
                Cannon_configModelInstance = new Cannon_configModel();
            }

            return Cannon_configModelInstance;
        }

        /// <summary>
        /// Returns the Cannon_wave2Model cache, creating it only if the field is still null.
        /// </summary>
        public Cannon_wave2Model GetCannon_wave2ModelInstance()
        {
            if (Cannon_wave2ModelInstance == null)
            {
                Cannon_wave2ModelInstance = new Cannon_wave2Model();
            }

            return Cannon_wave2ModelInstance;
        }

        /// <summary>
        /// Gift_Sheet1Model is created on the first request and returned to all later callers.
        /// </summary>
        public Gift_Sheet1Model GetGift_Sheet1ModelInstance()
        {
            if (Gift_Sheet1ModelInstance == null)
            {
                Gift_Sheet1ModelInstance = new Gift_Sheet1Model();
            }

            return Gift_Sheet1ModelInstance;
        }

        /// <summary>
        /// Builds Role_RoleModel on demand; it is separate from the Role_LevelUP and skill models.
        /// </summary>
        public Role_RoleModel GetRole_RoleModelInstance()
        {
            if (Role_RoleModelInstance == null)
            {
                Role_RoleModelInstance = new Role_RoleModel();
            }

            return Role_RoleModelInstance;
        }

        /// <summary>
        /// Shop_PointModel is built lazily and kept for the manager's lifetime.
        /// </summary>
        public Shop_PointModel GetShop_PointModelInstance()
        {
            if (Shop_PointModelInstance == null)
            {
                Shop_PointModelInstance = new Shop_PointModel();
            }

            return Shop_PointModelInstance;
        }

        /// <summary>
        /// Returns the cached Ladder_LadderModel, first building it and its impl if needed.
        /// </summary>
        public Ladder_LadderModel GetLadder_LadderModelInstance()
        {
            if (Ladder_LadderModelInstance == null)
            {
                Ladder_LadderModelInstance = new Ladder_LadderModel();
            }

            return Ladder_LadderModelInstance;
        }

        /// <summary>
        /// Reward_DailyModel is constructed on the first call.
        /// </summary>
        public Reward_DailyModel GetReward_DailyModelInstance()
        {
            if (Reward_DailyModelInstance == null)
            {
                Reward_DailyModelInstance = new Reward_DailyModel();
            }

            return Reward_DailyModelInstance;
        }

        /// <summary>
        /// Creates Language_ComparisonTableModel once; every later caller reads through the same
        /// instance.
        /// </summary>
        public Language_ComparisonTableModel GetLanguage_ComparisonTableModelInstance()
        {
            if (Language_ComparisonTableModelInstance == null)
            {
                Language_ComparisonTableModelInstance = new Language_ComparisonTableModel();
            }

            return Language_ComparisonTableModelInstance;
        }

        /// <summary>
        /// Reward_TaskModel lazy getter: a null field triggers construction, otherwise the stored
        /// model is returned.
        /// </summary>
        public Reward_TaskModel GetReward_TaskModelInstance()
        {
            if (Reward_TaskModelInstance == null)
            {
                Reward_TaskModelInstance = new Reward_TaskModel();
            }

            return Reward_TaskModelInstance;
        }

        /// <summary>
        /// The first call builds FBName_Sheet1Model and its FBName_Sheet1ModelImpl.
        /// </summary>
        public FBName_Sheet1Model GetFBName_Sheet1ModelInstance()
        {
            if (FBName_Sheet1ModelInstance == null)
            {
                FBName_Sheet1ModelInstance = new FBName_Sheet1Model();
            }

            return FBName_Sheet1ModelInstance;
        }

        /// <summary>
        /// Returns the single RandItemIDs_Sheet1Model, creating it on demand.
        /// </summary>
        public RandItemIDs_Sheet1Model GetRandItemIDs_Sheet1ModelInstance()
        {
            if (RandItemIDs_Sheet1ModelInstance == null)
            {
                RandItemIDs_Sheet1ModelInstance = new RandItemIDs_Sheet1Model();
            }

            return RandItemIDs_Sheet1ModelInstance;
        }

        /// <summary>
        /// Reward_LoginModel is built on first access and then reused.
        /// </summary>
        public Reward_LoginModel GetReward_LoginModelInstance()
        {
            if (Reward_LoginModelInstance == null)
            {
                Reward_LoginModelInstance = new Reward_LoginModel();
            }

            return Reward_LoginModelInstance;
        }

        /// <summary>
        /// Last lazy getter: Theme_sheetModel is created on its first call and cached like the
        /// others.
        /// </summary>
        public Theme_sheetModel GetTheme_sheetModelInstance()
        {
            if (Theme_sheetModelInstance == null)
            {
                Theme_sheetModelInstance = new Theme_sheetModel();
            }

            return Theme_sheetModelInstance;
        }
    }
}
