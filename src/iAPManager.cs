/*
 * Empty subclass of LorvaTor.iAPManagerBase; all behaviour comes from the base.
 */
using LorvaTor;
using UnityEngine;

public class iAPManager : LorvaTor.iAPManagerBase
{


}
