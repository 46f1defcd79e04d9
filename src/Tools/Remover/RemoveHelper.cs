/*
 * Prices a removal. Another company's object costs its full price. The current company's own
 * object returns -price, or -price × 0.3 × RemovePriceMultiplier once world time has passed
 * buildTime; for example, price 1000 with multiplier 1 gives -300.
 */
using QuateRel.Game;

namespace QuateRel.Tools.Remover {
    public static class RemoveHelper {
        public static double GetRemovePrice(Company company, float buildTime, double price) {
            if (company != Company.Current) {
                return price;
            }
            if (TimeManager.Current.WorldTime > buildTime) {
                return -price * 0.3 * WorldSettings.Current.RemovePriceMultiplier;
            }
            return -price;
        }
    }
}
