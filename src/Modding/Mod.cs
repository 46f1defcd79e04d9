/*
 * Abstract base for game-scene mods, with every hook an empty virtual. ModManager calls Initialize
 * at registration, then OnModsInitialized, OnGameStarting and OnGameStarted, and sends per-frame
 * updates only after the game has started.
 */
using QuateRel.Serialization;

namespace QuateRel.Modding
{
    public abstract class Mod
    {
        protected internal virtual void Deinitialize() { }

        protected internal virtual void Initialize() { }

        protected internal virtual void OnGameStarted() { }

        protected internal virtual void OnGameStarting() { }

        protected internal virtual void OnLateUpdate() { }

        protected internal virtual void OnModsInitialized() { }

        protected internal virtual void OnUpdate() { }

        protected internal virtual void Read(StateBinaryReader reader) { }

        protected internal virtual void Write(StateBinaryWriter writer) { }
    }
}
