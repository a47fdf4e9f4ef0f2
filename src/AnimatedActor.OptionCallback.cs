public partial class AnimatedActor : AnimatedSprite, IValueNotifier {
    /// <summary>
    /// Ignores data and does nothing for any option index but 0.
    /// </summary>
    public void HandleCallback(int optionIndex, object data) {
        if (optionIndex == 0) {
            // Sends command 1 through the client that GetInstance returns.
            GameClient3.GetInstance ().SendCommand (1);
        }
    }
}
