// calveMexHelper.Records.cs, WJOPOD.cs and Services/Uploader.cs import these namespaces; they hold no types of their own.
namespace ExpertMultimedia
{
}

namespace Lanrolin.Core.calveMexUsers
{
}

namespace Lanrolin.Core.Linq
{
}

namespace Lanrolin.Core.Reports
{
}

namespace Lanrolin.Core.Exceptions
{
}

namespace Lanrolin.Core.Models
{
}

namespace WJODocCycle
{
}
