// Stand-in for ManagedLayer.dll: the result codes it answers with, under short names; the numbers are the C# side's
// (BVSDKAdapter.Codes.cs, through gen.py).
#pragma once
namespace Codes {
constexpr int OK = 0;
constexpr int E_FAILED = (int)ResultValue::GARNEMEX_RESULT_E_FAILED;
constexpr int E_CONNECTFAILED = (int)ResultValue::GARNEMEX_RESULT_E_CONNECTFAILED;
constexpr int E_AUTHORIZE_FAILED = (int)ResultValue::GARNEMEX_RESULT_E_AUTHORIZE_FAILED;
constexpr int E_NOTEXIST = (int)ResultValue::GARNEMEX_RESULT_E_NOTEXIST;
constexpr int E_ALREADYEXIST = (int)ResultValue::GARNEMEX_RESULT_E_ALREADYEXIST;
constexpr int E_BADREQUEST = (int)ResultValue::GARNEMEX_RESULT_E_BADREQUEST;
constexpr int E_UNSUPPORTED = (int)ResultValue::GARNEMEX_RESULT_E_UNSUPPORTED;
constexpr int E_NOTFOUND = (int)ResultValue::GARNEMEX_RESULT_E_NOTFOUND;
constexpr int E_DISCONNECTED = (int)ResultValue::GARNEMEX_RESULT_E_DISCONNECTED;
}  // namespace Codes
