// Stand-in for the HeavyDutyInspector editor plug-in: inspector attributes only.
namespace HeavyDutyInspector
{
}
