/*
 * Empty subclass of LorvaTor.AnalyticsManagerBase; all behaviour comes from the base.
 */
using LorvaTor;
using UnityEngine;

public class AnalyticsManager : LorvaTor.AnalyticsManagerBase
{


}
