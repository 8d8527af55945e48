/*
 * Names the action kinds an event rule can trigger and the add, update and delete operations on a
 * rule.
 */
namespace Elmebex.Wacs.Api
{
    public enum EventRuleActionType
    {
        WriteToLog, ShowTextOverlay, Bookmark, DoHttpRequest, PushNotification
    }

    public enum EventRuleOperation
    {
        Add, Update, Delete
    }
}
