/*
 * Holds one global dirt total that dirt spots and the spawner share.
 */
namespace RabbitGame.Core.Dirty
{
    public static class DirtyManager
    {
        public static float DirtyLevel;
    }
}
