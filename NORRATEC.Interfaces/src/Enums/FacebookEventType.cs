/*
 * Lists app event kinds, each pairing an explicit integer from 0 to 51 with a Description text
 * that can differ from the member name.
 */
using System.ComponentModel;

namespace NORRATEC.Interfaces.Enums;

/// <summary>
/// The numbers run without gaps from 0 to 51. Each is assigned explicitly, so inserting or
/// reordering members keeps existing values, and a new member needs the next unused number.
/// </summary>
public enum FacebookEventType
{
  [Description("AchieveLevel")] AchieveLevel = 0,
  [Description("ActivatedApp")] ActivatedApp = 1,
  [Description("AdClick")] AdClick = 2,
  [Description("AdImpression")] AdImpression = 3,
  /// <summary>
  /// The Description reads AddPaymentInfo while the member is AddedPaymentInfo, so reading the
  /// attribute and calling ToString give different strings; the same holds for AddedToCart.
  /// </summary>
  [Description("AddPaymentInfo")] AddedPaymentInfo = 4,
  [Description("AddToCart")] AddedToCart = 5,
  [Description("AddToWishlist")] AddToWishlist = 6,
  [Description("CompletedRegistration")] CompletedRegistration = 7,
  [Description("CompletedTutorial")] CompletedTutorial = 8,
  [Description("Contact")] Contact = 9,
  [Description("CustomizeProduct")] CustomizeProduct = 10,
  [Description("Donate")] Donate = 11,
  [Description("FindLocation")] FindLocation = 12,
  /// <summary>
  /// Like InitiatedCheckout here, Rated below carries the shorter text Rate in its Description.
  /// </summary>
  [Description("InitiateCheckout")] InitiatedCheckout = 13,
  [Description("Purchased")] Purchased = 14,
  [Description("Rate")] Rated = 15,
  [Description("Schedule")] Schedule = 16,
  [Description("Search")] Search = 17,
  [Description("SpentCredits")] SpentCredits = 18,
  [Description("StartTrial")] StartTrial = 19,
  [Description("SubmitApplication")] SubmitApplication = 20,
  [Description("Subscribe")] Subscribe = 21,
  [Description("UnlockedAchievement")] UnlockedAchievement = 22,
  [Description("ViewContent")] ViewContent = 23,

  /// <summary>
  /// Here the difference runs the other way: the Description says AddedShippingInfo while the
  /// member is AddShippingInfo.
  /// </summary>
  [Description("AddedShippingInfo")] AddShippingInfo = 24,
  [Description("CampaignDetails")] CampaignDetails = 25,
  [Description("EarnVirtualCurrency")] EarnVirtualCurrency = 26,
  [Description("GenerateLead")] GenerateLead = 27,
  [Description("JoinGroup")] JoinGroup = 28,
  [Description("LevelStart")] LevelStart = 29,
  [Description("LevelEnd")] LevelEnd = 30,
  [Description("Login")] Login = 31,
  [Description("PostScore")] PostScore = 32,
  [Description("Refund")] Refund = 33,
  [Description("RemoveFromCart")] RemoveFromCart = 34,
  [Description("ScreenView")] ScreenView = 35,
  [Description("SelectContent")] SelectContent = 36,
  [Description("SelectItem")] SelectItem = 37,
  [Description("SelectPromotion")] SelectPromotion = 38,
  [Description("Share")] Share = 39,
  [Description("TutorialBegin")] TutorialBegin = 40,
  [Description("ViewCart")] ViewCart = 41,
  [Description("ViewItem")] ViewItem = 42,
  [Description("ViewItemList")] ViewItemList = 43,
  [Description("ViewPromotion")] ViewPromotion = 44,
  [Description("ViewSearchResults")] ViewSearchResults = 45,
  /// <summary>
  /// Every entry from here to the end has a Description identical to its member name.
  /// </summary>
  [Description("OnlineMenuSearch")] OnlineMenuSearch = 46,
  [Description("OnlineMenuOpened")] OnlineMenuOpened = 47,
  [Description("PromotionItemAddedToCart")] PromotionItemAddedToCart = 48,
  [Description("DeleteAccount")] DeleteAccount = 49,
  [Description("SubscribeMarketing")] SubscribeMarketing = 50,
  [Description("SignUpAbandoned")] SignUpAbandoned = 51,
}
