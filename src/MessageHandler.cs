/*
 * Callback that receives a line of text, e.g. MenuButton.ActionCallback.
 */
public delegate void MessageHandler(string text);
