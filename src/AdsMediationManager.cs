/*
 * Empty subclass of LorvaTor.AdsMediationManagerBase; all behaviour comes from the base.
 */
using LorvaTor;
using UnityEngine;


public class AdsMediationManager : LorvaTor.AdsMediationManagerBase
{


}
