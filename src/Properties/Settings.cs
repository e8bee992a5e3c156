/*
 * Adds a port value to Settings that is kept only in memory and never saved to the settings store.
 */
namespace CalvaFen.Properties {
    
    internal sealed partial class Settings {
        
        public int ServicePort { get; set; }
    }
}
