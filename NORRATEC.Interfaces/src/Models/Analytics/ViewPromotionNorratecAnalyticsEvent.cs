/*
 * A promotion shown to the user, as an analytics event: the promotion's id and name and its item
 * lines.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics;

public record ViewPromotionNorratecAnalyticsEvent(
    int PromotionId,
    string PromotionName,
    IEnumerable<NorratecAnalyticsEventItemModel> Items)
    : NorratecAnalyticsEventBase(AnalyticsEventType.ViewPromotion);
