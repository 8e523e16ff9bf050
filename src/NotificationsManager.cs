/*
 * Notifications manager for this game, with the base behaviour unchanged.
 */
using LorvaTor;

public class NotificationsManager : NotificationsManagerBase
{
}
