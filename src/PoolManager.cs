/*
 * Pool manager for this game, using the base behaviour unchanged.
 */
using LorvaTor;

public class PoolManager : PoolManagerBase
{
}
