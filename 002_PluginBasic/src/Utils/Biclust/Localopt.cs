using BaseLib.Util;
using PluginBasic.Util;

namespace Utils.Biclust {
}
