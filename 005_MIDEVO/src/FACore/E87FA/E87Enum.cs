using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E39FA;

namespace FACore.E87FA
{
}
