// Stand-in for ManagedLayer.dll: description of a struct's fields (written by gen.py into garnemex.h), used to
// store any config struct as text in the data file and to read it back.
#pragma once
#include <cstddef>

enum FieldKind { FK_END, FK_I8, FK_U8, FK_I16, FK_U16, FK_I32, FK_U32, FK_I64, FK_U64, FK_F32, FK_F64,
                 FK_STR, FK_CSTR, FK_PTR, FK_STRUCT };

struct FieldDesc {
    const char* name;
    size_t offset;
    FieldKind kind;
    int count;           // array length (1 for a single value; the length of a char buffer for FK_STR)
    size_t size;         // bytes of the whole field
    const FieldDesc* sub;  // FK_STRUCT: fields of the element type
    const char* subname;   // FK_STRUCT: name of the element type
};

struct StructDesc {
    const char* name;
    size_t size;
    const FieldDesc* fields;
};
