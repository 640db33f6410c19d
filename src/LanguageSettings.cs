/*
 * Names the numeric text IDs used with the language configuration, grouped by hundreds: menu 1xx,
 * game 2xx, pop-ups 3xx, tutorials 4xx, quests 5xx, and 600 for the quest emoji.
 * LoadSettingsCompleted adds nothing beyond the base call.
 */
using UnityEngine;

public class LanguageSettings : ELLanguageConfig<LanguageSettings> {

	/// <summary>
	/// Values within a block are not always consecutive or in declaration order; REMOVE_ADS is 112
	/// but is declared after 113 and 114, so check existing values for clashes before adding an ID.
	/// </summary>
	public const int CONST_TEXT_MENU_LEVEL_NOT_SOLVED = 100;
	public const int CONST_TEXT_MENU_LEVEL_COMPLETED = 101;
	public const int CONST_TEXT_MENU_PURCHASE_COMPLETED = 110;
	public const int CONST_TEXT_MENU_SHOP_NOT_READY = 111;
	public const int CONST_TEXT_MENU_RESTORE_COMPLETED = 113;
	public const int CONST_TEXT_MENU_OFFER_WALL_COMPLETED = 114;
	public const int CONST_TEXT_MENU_REMOVE_ADS = 112;
	public const int CONST_TEXT_MENU_RATE_IT = 120;
	public const int CONST_TEXT_MENU_SHARE = 130;
	public const int CONST_TEXT_MENU_DAILY_BONUS_NOTIFICATION = 140;
	public const int CONST_TEXT_MENU_SHARE_MESSAGE = 150;

	/// <summary>
	/// The game block runs from 200 through 216 with no gaps.
	/// </summary>
	public const int CONST_TEXT_GAME_SCORE = 200;
	public const int CONST_TEXT_GAME_POP_QUIZ = 201;
	public const int CONST_TEXT_GAME_DAILY_BONUS = 202;
	public const int CONST_TEXT_GAME_ROUND = 203;
	public const int CONST_TEXT_GAME_BOARD_SUM_UP_0 = 204;
	public const int CONST_TEXT_GAME_BOARD_SUM_UP_1 = 205;
	public const int CONST_TEXT_GAME_STUM_SUM_UP_0 = 206;
	public const int CONST_TEXT_GAME_STUM_SUM_UP_1 = 207;
	public const int CONST_TEXT_GAME_STUM_SUM_UP_2 = 208; 
	public const int CONST_TEXT_GAME_DAILY_BONUS_MESSAGE = 209;
	public const int CONST_TEXT_GAME_POP_QUIZ_MESSAGE = 210;
	public const int CONST_TEXT_GAME_SPECIAL_LEVEL_WORD_TEXT_0 = 211;
	public const int CONST_TEXT_GAME_SPECIAL_LEVEL_WORD_TEXT_1 = 212;
	public const int CONST_TEXT_GAME_SPECIAL_LEVEL_WORD_TEXT_2 = 213;
	public const int CONST_TEXT_GAME_DAILY_BONUS_COIN_TEXT = 214;
	public const int CONST_TEXT_GAME_POP_QUIZ_COIN_SINGULAR_TEXT = 215;
	public const int CONST_TEXT_GAME_POP_QUIZ_COIN_PLURAL_TEXT = 216;

	public const int CONST_TEXT_POP_UP_NEXT = 300;
	public const int CONST_TEXT_POP_UP_POP_QUIZ = 301;

	public const int CONST_TEXT_POP_UP_CROSSY = 302; 

	/// <summary>
	/// Tutorial IDs come in pairs from 400 to 419: each even value is a title and the next odd
	/// value is its message.
	/// </summary>
	public const int CONST_TEXT_TUTORIAL_SWIPE_TITLE = 400;
	public const int CONST_TEXT_TUTORIAL_SWIPE_MESSAGE = 401;
	public const int CONST_TEXT_TUTORIAL_INSPIRE_TITLE = 402;
	public const int CONST_TEXT_TUTORIAL_INSPIRE_MESSAGE = 403;
	public const int CONST_TEXT_TUTORIAL_SHUFFLE_TITLE = 404; 
	public const int CONST_TEXT_TUTORIAL_SHUFFLE_MESSAGE = 405;
	public const int CONST_TEXT_TUTORIAL_DIPLOMA_TITLE = 406;
	public const int CONST_TEXT_TUTORIAL_DIPLOMA_MESSAGE = 407;
	public const int CONST_TEXT_TUTORIAL_DICTIONARY_TITLE = 408;
	public const int CONST_TEXT_TUTORIAL_DICTIONARY_MESSAGE = 409;
	public const int CONST_TEXT_TUTORIAL_ALPHABET_TITLE = 410;
	public const int CONST_TEXT_TUTORIAL_ALPHABET_MESSAGE = 411;
	public const int CONST_TEXT_TUTORIAL_REWARDED_VIDEO_HINT_TITLE = 412;
	public const int CONST_TEXT_TUTORIAL_REWARDED_VIDEO_HINT_MESSAGE = 413;
	public const int CONST_TEXT_TUTORIAL_CHOICE_TITLE = 414;
	public const int CONST_TEXT_TUTORIAL_CHOICE_MESSAGE = 415;
	public const int CONST_TEXT_TUTORIAL_WIZARD_TITLE = 416;
	public const int CONST_TEXT_TUTORIAL_WIZARD_MESSAGE = 417;
	public const int CONST_TEXT_TUTORIAL_REVEAL_TITLE = 418;
	public const int CONST_TEXT_TUTORIAL_REVEAL_MESSAGE = 419;


	/// <summary>
	/// Name, description and the three notification IDs sit 20 apart, while the five menu IDs are
	/// packed into 590 to 594.
	/// </summary>
	public const int CONST_TEXT_QUEST_NAME = 500;
	public const int CONST_TEXT_QUEST_DESCRIPTION = 520;
	public const int CONST_TEXT_QUEST_NOTIFICATION_GENERIC = 540;
	public const int CONST_TEXT_QUEST_NOTIFICATION_PRIORITY = 560;
	public const int CONST_TEXT_QUEST_NOTIFICATION_AWARD = 580;
	public const int CONST_TEXT_QUEST_MENU_TITLE = 590;
	/// <summary>
	/// These are written as offsets from 590; PLAY is 594 even though it is declared before AWARD
	/// at 591.
	/// </summary>
	public const int CONST_TEXT_QUEST_MENU_PLAY = 590+4;
	public const int CONST_TEXT_QUEST_MENU_AWARD = 590+1;
	public const int CONST_TEXT_QUEST_MENU_ROUND = 590+2;
	public const int CONST_TEXT_QUEST_MENU_EXPIRES = 590+3;

	public const int CONST_TEXT_QUEST_EMOJI = 600;

	/// <summary>
	/// The new modifier hides the base member instead of overriding it, so a call through a
	/// base-class reference runs the base version. Because this body only calls base, the result is
	/// the same either way.
	/// </summary>
	new public void LoadSettingsCompleted()
	{
		base.LoadSettingsCompleted();
	}
}
