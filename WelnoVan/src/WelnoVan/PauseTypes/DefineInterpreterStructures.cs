using UnityEngine;

namespace WelnoVan.PauseTypes
{
    /// <summary>
    /// A pause protocol interpreter is backbone of the PauseTypes system. Every behavior must have an interpeter for it's pause protocol.
    /// By having a unified interface to call a common behavior's pause states we don't have to have redundant, case by case, handling of common
    /// pause/unpause methods such as: Rigidbody and Rigidbody2D's IsSleeping(), WakeUp(), IsKinematic. Instead we have 1 handling for these 
    /// cases via the Rigidbody pause interpreter.
    /// </summary>
    public interface IPauseProtocolInterpreter
    {

        /// <summary>
        /// Should this behavior be pauseable.
        /// </summary>
        /// <returns>Based on the pause profile object that it's associated with, will it's reference be pausable.</returns>
        bool ShouldPause();

        /// <summary>
        /// Pause the behavior's protocol.
        /// </summary>
        void Pause();

        /// <summary>
        /// Unpause the behavior's protocol.
        /// </summary>
        void Unpause();

        /// <summary>
        /// A method for receiving messages sent during a pause state.
        /// </summary>
        /// <param name="message">Message type.</param>
        /// <param name="parameter">Parameter for the message type if any.</param>
        /// <param name="options">Options for how the message is sent.</param>
        void SendMessage(string message, PauseMessageParameter parameter, SendMessageOptions options);

        /// <summary>
        /// Is this pause interpreter still valid.
        /// </summary>
        /// <returns>Whether or not this reconciler is still valid.</returns>
        bool IsValid();

        /// <summary>
        /// Get the behavior name that this interpreter is interpreting.
        /// </summary>
        /// <returns>The interpreted behavior's name.</returns>
        string GetName();


        /// <summary>
        /// Gets a value indicating whether this <see cref="WelnoVan.PauseTypes.IPauseProtocolInterpreter"/> is equal to the specified object.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="WelnoVan.PauseTypes.IPauseProtocolInterpreter"/>.</param>
        bool Equals(object obj);

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash code.</returns>
        int GetHashCode();
    }

    /// <summary>Interpreter creation delegate</summary>
    /// <param name="component">A component.</param>
    public delegate IPauseProtocolInterpreter InterpreterCreationFunction(Component component);

    /// <summary>
    /// Level destroy settings are used to setup extra handling when scene switching for behaviors.
    /// </summary>
    public enum LevelDestroySettings
    {
        /// <summary>Default additional behavior</summary>
        NoBehaviour = 0,
        /// <summary>When the Pause Controller is asked to destroy a behavior, designare the object for DontDestroyOnLoad still.</summary>
        DontDestroyOnLoad = 1,
        /// <summary>When the PauseController is asked to destroy a behavior, designate the parent object for destruction on next changing of a 
        /// level.</summary>
        DestroyObjectOnNextScene = 2,
        /// <summary>When the PauseController is asked to destory a behavior, designate the behavior's component for destruction on next
        /// loaded level. </summary>
        DestroyComponentOnNextScene = 3
    }

    /// <summary>
    /// A pause inclusion rule used in the Pausing behavior flags to specify what behavior to pause/unpause.
    /// </summary>
    public enum PauseInclusion
    {
        /// <summary>Pause the behavior</summary>
        Pause = 0,
        /// <summary>Don't pause the behavior</summary>
        DontPause = 1

    }


    /// <summary>
    /// These flags are used to configure the basis of which elements in a scene will be selected to be paused.
    /// </summary>
    [System.Flags]
    public enum ActiveFilterMask
    {
        /// <summary>The layer filter bit.</summary>
        LayerFilter = 0x01,
        /// <summary>The tags filter bit.</summary>
        TagsFilter = 0x02,
        /// <summary>The game objects filter bit.</summary>
        GameObjectsFilter = 0x04,
        /// <summary>The behavior filter bit.</summary>
        BehaviourFilter = 0x08,
        /// <summary>The custom filter bit.</summary>
        CustomFilter = 0x10,
        /// <summary>The advance options bit</summary>
        AdvanceOptions = 0x20
    };

    /// <summary>
    /// Do not block pausing with the following components.
    /// </summary>
    [System.Flags]
    public enum DoNotBlockSpecialComponents
    {
        /// <summary>The camera bit.</summary>
        Camera = 0x01,
        /// <summary>The light bit.</summary>
        Light = 0x02,
        /// <summary>The lens flare bit.</summary>
        LensFlare = 0x04,
        /// <summary>The audio listener bit.</summary>
        AudioListener = 0x08,
        /// <summary>The projector bit.</summary>
        Projector = 0x10,
        /// <summary>The pause controller bit.</summary>
        PauseController = 0x20,
        /// <summary>The rigid body bit.</summary>
        RigidBody = 0x40,
        /// <summary>The particle systems bit.</summary>
        ParticleSystems = 0x80
    };
}
