/*
 * Menu manager for this game, using the base behaviour unchanged.
 */
using LorvaTor;

public class MenuManager : MenuManagerBase
{
}
