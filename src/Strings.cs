/// <summary>
/// The texts the screens show. `_` returns the text to show for one of them.
/// </summary>
public static class Strings
{
	public static string _(this string text, bool isStatic = false)
	{
		return text;
	}

	public const string Tip = "Tip";
	public const string topOkBtnLable = "OK";
	public const string ActiveReceive = "Receive";
	public const string ActiveActivation = "Activate";
	public const string InputOnlyNumberOrChar = "Only letters and digits can be entered";
	public const string Certain = "Confirm";
	public const string ANounceTitle = "Notices";
	public const string GetSvrListError = "Could not get the server list";
	public const string AwardPreview = "Award preview";
	public const string ExtreGain = "Extra gains";
	public const string ArenadT1 = "Rank";
	public const string ArenadT2 = "Places";
	public const string ArenadT3 = "Season awards";
	public const string TipBag = "Tactic kits";
	public const string AlreadySelectThisJinnang = "This kit is already chosen";
	public const string SystemNotOpen = "# is not open yet";
	public const string OpenAtLevel = ", it opens at level #";
	public static readonly string[] ShiliGroupNames = { "First army", "Second army", "Third army" };
	public const string SlotLocked = "This slot opens at level #";
	public const string ShortcutBuyAsk = "Spend # gold for @?";
	public const string MoreDaobiRequired = "Not enough gold";
	public const string ClickForDetial = "Tap for details";
	public const string GetWay = "Where to get it";
	public const string CurrOwn = "Owned";
	public const string ActiveSkill = "Active skill";
	public const string PassiveSkill = "Passive skills";
	public const string StoryTitle = "Story";
	public const string ArcherTalent = "Archers strike from afar.";
	public const string KnightTalent = "Cavalry charges fast.";
	public const string FootmanTalent = "Foot soldiers hold the line.";
	public const string UnLockWhenRebirth = "Opens at rebirth #";
	public const string YuanFen = "Bonds";
	public const string SkillCd = "Cooldown: #s";
	public const string BaoJi = "Crit: #";
	public const string GongJiFanWei = "Range: #";
	public const string GongSu = "Attack speed: #";
	public const string RenXing = "Tenacity: #";
	public const string MingZhong = "Hit: #";
	public const string ShanBi = "Dodge: #";
	public const string YiDong = "Move: #";
	public const string HuJia = "Armor: #";
	public static readonly string[] CardInfolabel = { "Details", "Develop", "Rebirth", "Skill", "Refresh", "Army", "Deputies" };
	public const string CardInfo_Detial = "Tap a tab";
	public static readonly string[] cardTypeDescreption = { "Infantry", "Ranged", "Cavalry" };
	public static readonly string[] cardJobDescreption = { "Guard", "Marksman", "Vanguard", "Tactician" };
	public static readonly string[] UpActiveCard = { "Raise skill", "Raise to max" };
	public const string UpAtiveSkillJueXing = "Awaken";
	public const string GoToJueXingSkill = "To awakening";
	public const string GoToNomalUpSkill = "To level-up";
	public const string CurrentSoul = "Soul: #";
	public const string CurrentViolesoul = "Purple soul: ";
	public const string Effect = "Effect";
	public const string NextLevel = "Next level";
	public const string SkillMaxLevel = "The skill can't pass the card's develop level";
	public const string ResourceLessTip = "Not enough Soul. Buy more?";
	public const string bottomCardGroupTitle = "Your cards";
	public const string HasNoAdd = "No team bonus";
	public const string SetZhen = "Formation";
	public const string Finish = "Done";
	public const string KuafuChCards = "Choose again";
	public static readonly string[] KuaFuGroupNames = { "Left army", "Centre army", "Right army" };
	public static readonly string[] BagTitle = { "Props", "Tactic kits", "Fragments", "Generals" };
	public static readonly string[] MaterialCardName = { "Phoenix token", "Phoenix token *", "Phoenix token **" };
	public static readonly string[] MaterialCardDescribe = { "Used for a first rebirth.", "Used for a second rebirth.", "Used for a third rebirth." };
	public const string NowPage = "Page #/@";
	public const string LimitBagCount = "Generals #/@";
	public const string goToMelt = "Melt cards";
	public const string NoPropNow = "No props yet";
	public const string NoJinNangNow = "No tactic kits yet";
	public const string NoDebrisNow = "No fragments yet";
	public const string NoCardsNow = "No generals yet";
	public const string Force = "Force #";
	public const string Intell = "Intelligence #";
	public const string Hp = "Health #";
	public const string Fight = "Power #";
	public const string Use = "Use";
	public static readonly string[] FenJieTip = { "Melting gives", "Soul", "Purple soul", "Copper" };
	public const string ChooseAll = "Select all";
	public const string UnChooseAll = "Unselect all";
	public const string MeltTip = "Drag cards here to melt them";
	public const string MeltTipFliter = "Choose a rarity before selecting all";
	public const string DragCardToMelt = "Drag a card into the bar first";
	public const string HasHighRarityCard = "Rare cards are among them!";
	public const string ConfirmMelt = "Melt these cards?";
	public const string getviolesoul = "Gained $ Soul, # purple soul and @ copper";
	public const string KF_CC_Preview = "Preview";
	public const string KF_ChooseCardTitle = "Choose # generals";
	public const string KF_ChoosedAreaFull = "The deck is full";
	public const string KF_HasChooesdCardsCount = "Chosen: #";
	public const string KF_ShortCutCC = "Quick pick";
	public const string KF_UnShortCutCC = "Undo pick";
	public const string KuaFuBiSaiKaZu = "Tournament deck";
	public const string KuaFuChooseCardTip = "Drag generals up to choose them";
	public const string KuaFu_NoChoosedCards = "No generals chosen";
	public const string KuaFu_TipChooseCard = "Choose # generals first";
	public const string staticDownloadPleaseWait = "Downloading, please wait...";
}
